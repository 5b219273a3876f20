/*
 * Death config: the seconds BL_Dead waits before recycling, and the effect id it plays.
 */
using UnityEngine;

/// <summary>
/// 死亡
/// </summary>
public class BL_DeadData : BossLogicDataBase
{
    public float recycleTime;
    public string deadEffectId;
}
