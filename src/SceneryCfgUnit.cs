/*
 * A row of the scenery table (Data/XML/SceneryCfg): the prefab SpawnManager pools for a scenery id.
 */
public class SceneryCfgUnit : CfgUnit
{
}
