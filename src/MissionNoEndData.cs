/// <summary>
/// One row of the endless mission table at Data/XML/MissionNoEndData, filled through ConfigDataT,
/// with each property holding one column.
/// </summary>
public class MissionNoEndData : ConfigDataT<MissionNoEndData>
{
    private const string CONFIG_PATH = "Data/XML/MissionNoEndData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }
    public int missionTypeId { get; set; }
    public int order { get; set; }
    public int missionIcon { get; set; }
    public string missionContent { get; set; }
    public int rewardType { get; set; }
    public int rewardValue { get; set; }
    public int parameter { get; set; }
    
}
