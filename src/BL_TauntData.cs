/*
 * Taunt config adding the distance that sets both the taunt duration and the boss's offset.
 */
using UnityEngine;

//嘲讽类型
public class BL_TauntData : BossLogicDataBase
{
    public float tauntDistance;
}
