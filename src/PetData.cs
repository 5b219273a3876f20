/*
 * Describes one pet row from Data/XML/PetData: its unlock state and cost, its grade and tips, the
 * list-valued columns skillLockGrade, exp and spillGiftId, and a skill dictionary keyed by int.
 * All of these are filled through ConfigDataT.
 */
using System.Collections.Generic;

public class PetData : ConfigDataT<PetData>
{
    private const string CONFIG_PATH = "Data/XML/PetData";
    public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }
    public string name { get; set; }
    public bool unlock { get; set; }
    public int costType { get; set; }
    public int costValue { get; set; }
    public int grade { get; set; }
    public string tips { get; set; }
    public List<int> skillLockGrade { get; set; }
    public Dictionary<int, int> skill { get; set; }
    public List<int> exp { get; set; }
    public string selfhoodSound { get; set; }
    public List<int> spillGiftId { get; set; }
    
}
