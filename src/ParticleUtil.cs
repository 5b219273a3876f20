/*
 * Estimates how long a particle effect plays by checking every active ParticleSystem under a
 * transform, including the root's own. It returns -1 as soon as any emitting system loops.
 * Otherwise it returns the largest play time among emitting systems, or 0 when none emits.
 */
using UnityEngine;
using System.Collections;

//特效相关类
public class ParticleUtil
{
    /// <summary>
    /// 获取粒子特效动画的持续播放时长， 当时长为-1 时， 任务是长期存在特效， 不应计算时长
    /// </summary>
    public static float GetPSPlayTime(Transform transform)
    {
        ParticleSystem[] childrenPS = transform.GetComponentsInChildren<ParticleSystem>();
        float playTime = 0;
        IEnumerator etorPS = childrenPS.GetEnumerator();
        while (etorPS.MoveNext())
        {
            if (etorPS.Current is ParticleSystem)
            {
                ParticleSystem tempPS = etorPS.Current as ParticleSystem;
                if (tempPS.enableEmission)
                {
                    if (tempPS.loop)
                    {
                        return -1;
                    }
                    else
                    {
                        float curTime = 0;
                        // With a positive emission rate, the time is the delay plus the longer of
                        // duration and start lifetime. For example, delay 0.5, duration 2 and
                        // lifetime 1 give 2.5. Without a positive rate, only the delay plus
                        // lifetime counts.
                        if (tempPS.emissionRate > 0f)
                            curTime = tempPS.startDelay + Mathf.Max(tempPS.duration, tempPS.startLifetime);
                        else
                            curTime = tempPS.startDelay + tempPS.startLifetime;
                        if (curTime > playTime)
                        {
                            playTime = curTime;
                        }
                    }
                }
            }
        }
        return playTime;
    }
}
