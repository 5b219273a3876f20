/*
 * Starts the PlayTween component found on a given object to shake the Boss detail.
 */
using UnityEngine;
using UGUI;

/// <summary>
/// Boss详情震动时间处理
/// </summary>
public class MiscUGUIAnimation
{
    private PlayTween playTween;

    public void BossHpShake(GameObject go)
    {

        playTween = go.GetComponent(typeof(PlayTween)) as PlayTween;
        playTween.Play(true);
    }


    
}
