/*
 * Pool names; ITEM_POOL here is "itemPool", which differs in case from GameParam's "ItemPool".
 */
using UnityEngine;

public class PoolNameDef {

    public const string ITEM_POOL = "itemPool";

    public const string CharaterPool = "CharaterPool";
}
