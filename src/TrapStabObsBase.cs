/*
 * Adds two serialized settings, a trigger type and a show delay, to ObstacleBase; the missile,
 * rolling stone and rolling wood traps derive from it.
 */
using UnityEngine;

public class TrapStabObsBase : ObstacleBase
{
    /// <summary>
    /// 触发方式
    /// </summary>
    [SerializeField]
    public EAttackItemTriggerType TriggerType;


    /// <summary>
    /// 延迟出现
    /// </summary>
    [SerializeField]
    public float DelayShow;

    
}
