/*
 * Shared boss logic config: timing, start position, and the weighted list of logics that may
 * follow, each with an inclusive roll range.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 当前逻辑结束之后,随机选择其他的逻辑
/// </summary>
public class FollowingOnLogic
{
    public int logicType;
    public int logicId;

    public int probabilityStart;
    public int probabilityEnd;
}

public class BossLogicDataBase
{
    public int id;

    public float duration;
    public float resetTime;

    public Vector3 startPos;

    public List<FollowingOnLogic> logicList;
}
