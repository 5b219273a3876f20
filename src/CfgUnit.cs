/*
 * One row of a spawn table (road, item or scenery): its id, also the pool key, and the Resources
 * path of its prefab.
 */
public class CfgUnit
{
    public int pId { get; set; }
    public string pResPath { get; set; }
}
