using UnityEngine;

/// <summary>
/// Boss停留
/// </summary>
public class BL_StandData : BossLogicDataBase
{
}
