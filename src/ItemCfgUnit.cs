/*
 * A row of the item table (Data/XML/ItemCfg): the prefab SpawnManager pools for a item id.
 */
public class ItemCfgUnit : CfgUnit
{
}
