/// <summary>
/// One pet attribute row from Data/XML/PetAttrData, with float startpower and useuppower values and
/// a cost given as an id and an amount.
/// </summary>
public class PetAttrData : ConfigDataT<PetAttrData>
{
    private const string CONFIG_PATH = "Data/XML/PetAttrData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }
    public string name { get; set; }
    public float startpower { get; set; }
    public float useuppower { get; set; }
    public int costID { get; set; }
    public int costValue { get; set; }
    
}
