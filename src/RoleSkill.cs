/*
 * Row type for the role skill config at Data/XML/RoleSkill, whose path is exposed through
 * fileName; each property holds one column of a row.
 */
using System.Xml.Serialization;
using LitJson;

//角色技能表
public class RoleSkill : ConfigDataT<RoleSkill>
{
    private const string CONFIG_PATH = "Data/XML/RoleSkill";
    public static readonly string fileName = CONFIG_PATH;

//编号
    public int id { get; set; }

//冷却时间
    public int cd { get; set; }

//技能名称
    public string name { get; set; }

//技能描述
    public string tips { get; set; }

//解锁等级
    public int lockLevel { get; set; }

//技能伤害
    public float skillHurt { get; set; }
}
