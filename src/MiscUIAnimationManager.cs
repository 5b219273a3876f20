/*
 * A singleton that spawns UI particle effects through MiscUIAnimation and gives each effect a new
 * integer id. Every instance stays in a list until StopEffect finds it by that id and destroys its
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class MiscUIAnimationManager : SystemBase
{
    private int mIdCount = 0;
    private static object mLock = new object();
    private static MiscUIAnimationManager mInstance = null;
    public static MiscUIAnimationManager Instance
    {
        get
        {
            // The lock ensures only one instance is created, even if Instance is first read from
            // several threads at once.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new MiscUIAnimationManager();
                }
                return MiscUIAnimationManager.mInstance;
            }
        }
    }

    //List
    private List<MiscUIAnimation> mMiscUIAnimationObjList = new List<MiscUIAnimation>();



    #region miscUIObject method
    public EffectSometing PlayEffect(Transform tf, string Path, Vector3 v3, UIBoxBase uiBoxBase = null, bool Loop = false, bool belowCanvas = false)
    {
        MiscUIAnimation miscUIAnimation = new MiscUIAnimation();
        // The counter is incremented before the call, so ids start at 1, and the same value is
        // returned in EffectSometing.
        ParticleSystem ps = miscUIAnimation.EffectPlay(tf, Path, v3, uiBoxBase, (++mIdCount), Loop,belowCanvas);
       
        mMiscUIAnimationObjList.Add(miscUIAnimation);
        return new EffectSometing() { EffectID = mIdCount, pSystem = ps };
    }

    public void StopEffect(int id)
    {
        for (int i = 0; i < mMiscUIAnimationObjList.Count; i++)
        {
            if (mMiscUIAnimationObjList[i].pId == id)
            {
                if (mMiscUIAnimationObjList[i].effectObject != null)
                {
                    GameObject.Destroy(mMiscUIAnimationObjList[i].effectObject);
                }

                // The loop breaks right after RemoveAt, so only the first matching entry is
                // removed; an unknown id does nothing.
                mMiscUIAnimationObjList.RemoveAt(i);
                break;
            }
        }
    }
    #endregion
}
