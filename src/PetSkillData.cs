/// <summary>
/// One pet skill row from Data/XML/PetSkillData: an id and its tips text.
/// </summary>
public class PetSkillData : ConfigDataT<PetSkillData>
{
    private const string CONFIG_PATH = "Data/XML/PetSkillData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }
    public string tips { get; set; }
}
