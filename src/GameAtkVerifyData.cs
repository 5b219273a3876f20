/// <summary>
/// 用于攻击验证
/// </summary>
public class GameAtkVerifyData : ConfigDataT<GameAtkVerifyData>
{
    private const string CONFIG_PATH = "Data/XML/AttackVerifyData"; 
    public static readonly string fileName = CONFIG_PATH;
    /// <summary>
    /// Same box size, box position, method name and time columns as AttackVerifyData without the
    /// type suffixes, kept as a ConfigDataT row for the same attack-check table.
    /// </summary>
    public int id { get; set; }
    public float boxSizeX{ get; set; }
    public float boxSizeY{ get; set; }
    public float boxSizeZ{ get; set; }
    public float boxPosX{ get; set; }
    public float boxPosY{ get; set; }
    public float boxPosZ{ get; set; }
    public string animMethodName{ get; set; }
    public float time{ get; set; }
}
