/// <summary>
/// One row of the endless mission type table: an id, an icon number and a display name.
/// </summary>
public class NoendMissionType : ConfigDataT<NoendMissionType>
{
    private const string CONFIG_PATH = "Data/XML/NoendMissionType";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }
    public int missionIcon { get; set; }
    public string name { get; set; }
    
}
