/*
 * Moves the boss along a keyframed entry path. Once mDuration has elapsed, it rolls a random
 * number to choose the next logic. Each update interpolates pMovePos between the two keyframes of
 * enterActionList whose timeKeys bracket mTimePass. The list must be in ascending timeKey order
 * and hold at least one entry.
 */
using UnityEngine;

//Boss进入
public class BL_Enter : BossLogic
{
    private BL_EnterData mData;

    /// <summary>
    /// Index of the segment last found; the search resumes here so earlier segments are not
    /// rechecked.
    /// </summary>
    private int mCurrentIndex;

    public BL_Enter()
    {
        mLogicType = EBossLogicType.Enter;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicEnterCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        
        mCurrentIndex = 0;
        PlayRun();
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        Vector3 pos = mBoss.pMovePos;
        // pos is read before anything else, so a frame where no segment matches leaves the boss
        // where it was.
        base.OnUpdatePosition(originalPos, deltaTime);

        mTimePass += deltaTime;

        if (mCurrentIndex < mData.enterActionList.Count - 1)
        {
            for (int i = mCurrentIndex; i < mData.enterActionList.Count - 1; i++)
            {
                // Strict comparisons: a time exactly on a key, or past the last key, matches no
                // segment and pos keeps its previous value.
                if (mTimePass > mData.enterActionList[i].timeKey &&
                    mTimePass < mData.enterActionList[i + 1].timeKey)
                {
                    mCurrentIndex = i;

                    // For example, keys at 1 and 3 with mTimePass 2 give percent 0.5, the midpoint
                    // of the two localPos values.
                    float percent = ((mTimePass - mData.enterActionList[mCurrentIndex].timeKey) / (mData.enterActionList[mCurrentIndex + 1].timeKey - mData.enterActionList[mCurrentIndex].timeKey));

                    pos =
                          Vector3.Lerp(mData.enterActionList[mCurrentIndex].localPos, mData.enterActionList[mCurrentIndex + 1].localPos,
                                       percent);

                    break;
                }
            }
        }
        else
        {
            // Reached only for a single-keyframe list, since the loop never sets mCurrentIndex
            // beyond Count - 2.
            pos = mData.enterActionList[mData.enterActionList.Count - 1].localPos;
        }

        mBoss.pMovePos = pos;

        if (mTimePass >= mDuration)
        {
            int random = RandomHelper.GetRandom(RANDOM_RANGE);

            for (int i = 0; i < mData.logicList.Count; i++)
            {
                // Ranges are inclusive at both ends. For example, [0,49] and [50,99] with a roll
                // of 63 pick the second entry. If no range matches, nothing switches and a new
                // roll is made next update.
                if (mData.logicList[i].probabilityStart <= random
                    && mData.logicList[i].probabilityEnd >= random)
                {
                    mBoss.ActivityLogic((EBossLogicType)mData.logicList[i].logicType, mData.logicList[i].logicId);

                    break;
                }
            }
        }
    }
}
