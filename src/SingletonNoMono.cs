/*
 * Base for plain (non-MonoBehaviour) singletons: Instance creates the one object on first use.
 */
public class SingletonNoMono<T> where T : class, new()
{
    private static readonly object mLock = new object();
    private static T mInstance = null;

    public static T Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                }
                return mInstance;
            }
        }
    }
}
