/*
 * Keeps an Animator state and child particle systems moving while game time is paused or scaled,
 * by driving both from unscaled frame time.
 */
using System;
using UnityEngine;

public class UnscaledTimeAnimation : MonoBehaviour
{

    [SerializeField]
    public Animator mAnim;
    [SerializeField]
    public String mAnimName;
    ParticleSystem[] mParticleSys;
    float mPlayTime = 0;
    // Use this for initialization
    void Start()
    {
        mParticleSys = GetComponentsInChildren<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (null != mAnim)
        {
            mPlayTime += Time.unscaledDeltaTime;
            // Playback position is set directly as normalized time over a 2.5-second span, so
            // after 1.25 s the state sits at 0.5.
            mAnim.Play(mAnimName, 0, mPlayTime / 2.5f);
        }
        if (Time.timeScale < 0.01f)
        {
            if (mParticleSys != null)
            {
                for (int i = 0; i < mParticleSys.Length; i++)
                {
                    this.mParticleSys[i].Simulate(Time.unscaledDeltaTime, false, false);
                }
            }
        }
    }

}
