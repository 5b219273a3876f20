/*
 * Declares one role's configuration entry, read by id through ConfigDataT<RoleData>.dataMap.
 * RoleDataHandle uses maxGrde as the level cap and skillLockGrade as the level at which each skill
 * slot opens, with index i mapping to state bit i + 1.
 */
using System.Collections.Generic;

public class RoleData : ConfigDataT<RoleData>
{
	private const string CONFIG_PATH = "Data/XML/RoleData";
	public static readonly string fileName = CONFIG_PATH;

    public int id { get; set; }

    public string name { get; set; }

    public List<int> skillList { get; set; }

    public List<int> skillLockGrade { get; set; }

    public int costType { get; set; }

    public int costValue { get; set; }

    /// <summary>
    /// RoleDataHandle.AddRoleLevel never raises a level above this value.
    /// </summary>
    public int maxGrde { get; set; }

    public int changerId { get; set; }

    public float multiple { get; set; }

    public Dictionary<int,float> jumpCountY { get; set; }

    public Dictionary<string, string> audio { get; set; }

    public Dictionary<string, string> effect { get; set; }

    public bool unLock { get; set; }
    public int maxHP { get; set; }
    public float scoreAdd { get; set; }
    public float goldAdd { get; set; }
    public int jumpAttackCount { get; set; }
    public int groundAtkCount { get; set; }
    public int gravity { get; set; }
    public int atk { get; set; }
    public Dictionary<int, string> selfhoodSound { get; set; }
    public List<int> spillGiftId { get; set; }
    public int giftID { get; set; }

}
