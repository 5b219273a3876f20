/*
 * Attack config: for each shot, the bullet id, the target local position and the delay before it
 * fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackActionData
{
    public int atkId;
    public Vector3 localPos;
    public float waitForNext;
}

//远程攻击
public class BL_AttackData : BossLogicDataBase
{
    public List<AttackActionData> atkActionList;
}
