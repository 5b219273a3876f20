/*
 * Counts time fed through Update. It fires an optional interval callback each time the interval
 * elapses and a finish callback once the total time is reached; both receive the same ParamTable.
 * Once finished it ignores updates until Reset, and Destroy drops the finish callback and table.
 */
using UnityEngine;

public class Timer
{
    protected float mTotalTime = 0;
    protected float mTimePass = 0;
    protected float mIntervalTime = 0;
    /// <summary>
    /// Time since the last interval callback. It is set to 0 rather than reduced, so overshoot is
    /// dropped.
    /// </summary>
    protected float mIntervalTimePass = 0;

    protected OnTimeIntervalCallBack mIntervalCallBack = null;
    protected OnTimeFinishCallBack mCallBack = null;
    protected ParamTable mTable = null;

    protected bool mIsFinish = false;

    public bool pIsFinish
    {
        get
        {
            return mIsFinish;
        }
    }

    public Timer()
    {
        mIsFinish = false;
        mTimePass = 0;
    }

    public Timer(float totalTime)
    {
        mIsFinish = false;
        mTimePass = 0;
        mTotalTime = totalTime;
    }

    /// <summary>
    /// A total time of 0 finishes on the first Update call.
    /// </summary>
    public static Timer CreateTimer(float totalTime, OnTimeFinishCallBack callBack = null, ParamTable table = null)
    {
        Timer timer = new Timer(totalTime);
        timer.SetCallback(callBack);
        timer.SetCallbackParam(table);

        return timer;
    }

    public void SetTotalTime(float totalTime)
    {
        mTotalTime = totalTime;
    }

    public void SetIntervalCallback(float intervalTime, OnTimeIntervalCallBack callBack)
    {
        mIntervalTime = intervalTime;
        mIntervalCallBack = callBack;
    }

    public void SetCallback(OnTimeFinishCallBack callBack)
    {
        mCallBack = callBack;
    }

    public void SetCallbackParam(ParamTable table)
    {
        mTable = table;
    }

    public void Update(float deltaTime)
    {
        if(!mIsFinish)
        {
            mTimePass += deltaTime;
            
            mIntervalTimePass += deltaTime;
            
            // The default interval of 0 fires the interval callback on every Update. With interval
            // 1 and steps of 0.6, it fires on the 2nd, 4th and 6th update.
            if(mIntervalTimePass >= mIntervalTime)
            {
                mIntervalTimePass = 0;

                if(mIntervalCallBack != null)
                {
                    mIntervalCallBack.Invoke(mTable);
                }
            }
            
            // Checked after the interval step, so on the finishing frame both callbacks may fire,
            // interval first. The finish callback runs once, since mIsFinish blocks later updates.
            if (mTimePass >= mTotalTime)
            {
                mIsFinish = true;

                if(mCallBack != null)
                {
                    mCallBack.Invoke(mTable);
                }
            }
        }
    }

    /// <summary>
    /// Restarts from zero and keeps the total time, interval and callbacks.
    /// </summary>
    public void Reset()
    {
        mTimePass = 0;
        mIntervalTimePass = 0;
        mIsFinish = false;
    }

    public void Destroy()
    {
        mCallBack = null;
        mTable = null;
        mTimePass = 0;
        mIntervalTimePass = 0;
        // Marking the timer finished makes later Update calls do nothing.
        mIsFinish = true;
    }
}
