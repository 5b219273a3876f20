/*
 * Entry path config: keyframes of local position and time, read by both BL_Enter and BL_Exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnterActionData
{
    public Vector3 localPos;
    public float timeKey;
}

public class BL_EnterData : BossLogicDataBase
{
    public List<EnterActionData> enterActionList;
}
