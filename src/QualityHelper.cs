/// <summary>
/// Picks a quality index at start-up and, when none was saved, adjusts it once from a frame-rate
/// sample. OnSystemInit uses SystemConfig's level unless it is -1; in that case it asks
/// ExtremeChecker for a level and starts the check. OnSystemLateUpdate counts frames during GSGame,
/// and after 15 seconds raises the index by 0, 1 or 2, saves it to PlayerData and stops.
/// </summary>
public class QualityHelper : SystemBase
{
    const float DETECT_TIME = 15f;
    const float MIN_SECONDS = 60f;

    bool mStartCheck = false;
    int mCurrentQuality;
    float mTimePass;
    int mFrameCount;
    

    static private System.Object mLock = new System.Object();
    static private QualityHelper mInstance = null;
    public static QualityHelper Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new QualityHelper();
                }
                return mInstance;
            }
        }
    }
    
    public int pCurrentQuality
    {
        get { return mCurrentQuality; }
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        if (SystemConfig.Instance.QualityLevel != -1)
        {
            mCurrentQuality = SystemConfig.Instance.QualityLevel;
        }
        else
        {
            mCurrentQuality = ExtremeChecker.AutoChooseQualityLevel();
            mStartCheck = true;
        }
    }


    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        if (GameStateManager.Instance.pCurrentGS.pGameState ==  EGameState.GSGame && mStartCheck)
        {
            // Time and frames accumulate only while in GSGame, so the sample pauses outside
            // gameplay rather than restarting.
            mTimePass += deltaTime;
            mFrameCount++;

            if (mTimePass >= DETECT_TIME)
            {
                // Frames times 4 over 60 equals frames per 15 seconds, which is the average fps.
                // For example, 300 frames gives 20, which lies in 17.5–22.5 and adds 1; 240 frames
                // gives 16 and adds 2; a rate above 22.5 leaves the level unchanged.
                float fps = mFrameCount * 4f / MIN_SECONDS;

                if (fps <= 22.5f && fps >= 17.5f)
                {
                    mCurrentQuality = mCurrentQuality + 1;
                }
                else if (fps < 17.5f)
                {
                    mCurrentQuality = mCurrentQuality + 2;
                }

                UpdateQualitySettings();

                mStartCheck = false;
            }
        }
    }

    void UpdateQualitySettings()
    {
        DataCenter.Instance.PlayerData.QualityLevel = mCurrentQuality;
        DataCenter.Instance.PlayerData.SaveConfigData();
    }
}
