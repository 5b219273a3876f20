/// <summary>
/// 无尽模式任务数据单体
/// </summary>
public struct EndlessTaskData
{
    /// <summary>
    /// ": this()" must run first because a struct constructor has to assign every auto-property
    /// backing field before the property setters can be called.
    /// </summary>
    public EndlessTaskData(
        EnumDataDef.EndlessTaskType tId,
        int cnt)
        : this()
    {
        typeId = tId;
        count = cnt;
    }

    /// <summary>
    /// 类型
    /// </summary>
    public EnumDataDef.EndlessTaskType typeId
    {
        get;
        set;
    }

    /// <summary>
    /// 目标数量
    /// </summary>
    public int count
    {
        get;
        set;
    }
}
