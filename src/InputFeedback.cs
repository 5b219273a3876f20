/*
 * Input feedback system. The curtain clears its waiting list before a scene change; nothing in
 * the game puts feedback on that list, so clearing it has nothing to do.
 */
public class InputFeedback : SystemBase
{
    private static object mLock = new object();
    private static InputFeedback mInstance = null;
    public static InputFeedback Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new InputFeedback();
                }
                return mInstance;
            }
        }
    }

    public void ClearmList()
    {
    }
}
