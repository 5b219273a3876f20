/// <summary>
/// 游戏模式配置表
/// </summary>
public class GameModeData : ConfigDataT<GameModeData>
{
    /// <summary>
    /// Table location for mode rows; unlike the other row types here, these rows carry no id
    /// property, and gameMode is stored as text rather than a number.
    /// </summary>
    private const string CONFIG_PATH = "Data/XML/GameModeData";
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// 游戏模式类型 路段经典 无尽模式 超登奖
    /// </summary>
    public string gameMode { get; set; }
    /// <summary>
    /// 道具实例
    /// </summary>
    public int propId { get; set; }
    /// <summary>
    /// 图标名
    /// </summary>
    public string iconName { get; set; }
    /// <summary>
    /// 该模式显示的数量
    /// </summary>
    public int numShow { get; set; }
    /// <summary>
    /// 描述
    /// </summary>
    public string des { get; set; }
    /// <summary>
    /// 排序
    /// </summary>
    public int searchId { get; set; }


}
