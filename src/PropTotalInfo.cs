/*
 * A run event handed to PropManager's listeners: its id (3011 HP lost, 3021 death, 3040
 * distance, 3090 boss appears...), a position, a count and the kind of listener it is for.
 */
using UnityEngine;

public class PropTotalInfo : AbstractStruct
{
    public int ID;
    public Vector3 vpos;
    public int count;
    public EnumDataDef.GameOtherInfo SubMode;

    public PropTotalInfo(int id, Vector3 vpos, int count, EnumDataDef.GameOtherInfo sub, EnumDataDef.GameOtherInfo other = EnumDataDef.GameOtherInfo.None)
    {
        ID = id;
        this.vpos = vpos;
        this.count = count;
        SubMode = sub;
    }
}
