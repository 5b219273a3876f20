/// <summary>
/// Declares one role-attribute configuration entry keyed by id, with hp, attack, goldAdd, scoreAdd
/// and a cost id and value.
/// </summary>
public class RoleAttrData : ConfigDataT<RoleAttrData>
{
	private const string CONFIG_PATH = "Data/XML/RoleAttrData";
	public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }

    public string name { get; set; }

    public int initialHp { get; set; }

    public int atk { get; set; }

    public float goldAdd { get; set; }

    public float scoreAdd { get; set; }

    public int costID { get; set; }

    public int costValue { get; set; }
}
