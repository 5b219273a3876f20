/// <summary>
/// 水晶无尽奖励配置表
/// </summary>
public class DiamondAwardData : ConfigDataT<DiamondAwardData>
{
    private const string CONFIG_PATH = "Data/XML/DiamondAwardData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }

    public int gapTime { get; set; }
    //1金币 2无双 3水晶
    public int gainType { get; set; }
    /// <summary>
    /// Amount granted, whose kind follows gainType, so gainType 3 with gainValue 50 means 50 of the
    /// third kind listed above.
    /// </summary>
    public int gainValue { get; set; }
    //该时间后，只能领水晶
    public int unlockLevel { get; set; }
}
