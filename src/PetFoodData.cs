/// <summary>
/// One pet food row from Data/XML/PetFoodData: name, tips, the upOneGrade and expAdd values, and a
/// cost given as costID and costValue.
/// </summary>
public class PetFoodData : ConfigDataT<PetFoodData>
{
    private const string CONFIG_PATH = "Data/XML/PetFoodData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }
    public string name { get; set; }
    public string tips { get; set; }
    public int upOneGrade { get; set; }
    public int expAdd { get; set; }
    public int costID { get; set; }
    public int costValue { get; set; }
    
}
