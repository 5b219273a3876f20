/// <summary>
/// BOSS信息
/// </summary>
public class BossData : ConfigDataT<BossData>
{
    /// <summary>
    /// Table location without a file extension, exposed through this public static field.
    /// </summary>
    public static readonly string fileName = "Data/XML/BossData";

    /// <summary>
    /// Row key for the boss; each property below holds one column of that row.
    /// </summary>
    public int id { get; set; }
    public string name { get; set; }
    //预设名字
    public string path { get; set; }
    //转盘头像预设名字
    public string headIconPath { get; set; }
    //BOSS血量
    public int hp { get; set; }

    public float height { get; set; }

    //BOSS出场逻辑 1盖里亚 2炎魔
    public int enterLogic { get; set; }

    //BOSS死亡逻辑 1盖里亚 2炎魔
    public int deadLogic { get; set; }

    public int atk2effect { get; set; }
}
