/*
 * Hands each run event (PropTotalInfo) to the registered listeners (the run's panels). An event
 * that changes a goal counter (BarInfo) is followed by the refresh of both goal bars.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropManager : MonoSingleton<PropManager>
{
    private List<IProp> mNotifyList = new List<IProp>();

    public void RegisterNotify(IProp prop)
    {
        if (!mNotifyList.Contains(prop))
        {
            mNotifyList.Add(prop);
        }
    }

    public void UnRegisterNotify(IProp prop)
    {
        mNotifyList.Remove(prop);
    }

    public void PropDetailItem(PropTotalInfo info)
    {
        // A listener may unregister itself (a panel hiding) while it is told.
        IProp[] listeners = mNotifyList.ToArray();
        for (int i = 0; i < listeners.Length; i++)
        {
            listeners[i].PropDetailInfo(info);
        }

        if (info.SubMode == EnumDataDef.GameOtherInfo.BarInfo
            && info.ID != (int)EnumDataDef.GameOtherInfo.FirstBarInfo && info.ID != (int)EnumDataDef.GameOtherInfo.SecondBarInfo)
        {
            PropDetailItem(new PropTotalInfo((int)EnumDataDef.GameOtherInfo.FirstBarInfo, Vector3.zero, 0, EnumDataDef.GameOtherInfo.BarInfo));
            PropDetailItem(new PropTotalInfo((int)EnumDataDef.GameOtherInfo.SecondBarInfo, Vector3.zero, 0, EnumDataDef.GameOtherInfo.BarInfo));
        }
    }
}
