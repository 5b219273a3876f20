/*
 * A row of the road table (Data/XML/RoadCfg): the prefab SpawnManager pools for a road id.
 */
public class RoadCfgUnit : CfgUnit
{
}
