/*
 * Shows the player's gold, diamond and energy counts on a top bar, with a countdown to the next
 * energy recovery. Each of the three bar buttons opens ShopPanel on the matching page. OnShow
 * refreshes the numbers and registers GameInfoParam with the BindingWatcher for player-data
 * changes. OnHide unregisters it, so the watch is only live while the panel is visible. Update
 * recomputes the countdown every frame but only rewrites the text when the seconds value changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CommonPanel : UIBoxBase
{
    int MaxDigit        = 5;    //最大数字保留位数
    int MiddleDigit     = 3;

    Text GoldNum;
    Text DiamondNum;
    Text EnergyNum;
    Text EnergyTime;

    /// <summary>
    /// Holds the last seconds value written to the timer text; Update compares against it so the
    /// labels change at most once per distinct second.
    /// </summary>
    int EnergyTimeSec        = 0;
    int NowSec;
    int temp;

    protected override void OnCreate()
    {
        GetElement<UIButton>("BarInfo/GoldBtn"   ).OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BarInfo/DiamondBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BarInfo/EnergyBtn" ).OnBindEventClick(ButtonClick);

        GoldNum     = transform.Find("BarInfo/GoldBtn/Num"    ).GetComponent<Text>();
        DiamondNum  = transform.Find("BarInfo/DiamondBtn/Num" ).GetComponent<Text>();
        EnergyNum   = transform.Find("BarInfo/EnergyBtn/Num"  ).GetComponent<Text>();
        EnergyTime  = transform.Find("BarInfo/EnergyBtn/Time/Text").GetComponent<Text>();

        EnergyTimeSec = 0;
    }

    protected override void OnShow()
    {
        base.OnShow();
        InfoRefresh();
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PlayeData, GameInfoParam);
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.PlayeData, GameInfoParam);
    }

    void Update()
    {
        // This is the elapsed time since the player's stored energy timestamp.
        TimeSpan subDate = DateTime.Now - DataCenter.Instance.PlayerData.EngeryTime;

        // TimeSpan.Seconds is the 0–59 component, so NowSec runs from 60 down to 1; for example,
        // 15 elapsed seconds gives 45.
        NowSec = 60 - subDate.Seconds;
        if (EnergyTimeSec != NowSec)
        {
            // This uses the Minutes component (0–59), not total minutes. For example, with a
            // 5-minute recovery time and 7 min 15 s elapsed, it gives 5 - (7 % 5) - 1 = 2, so the
            // text reads 2 minutes 45 seconds.
            int EnergyMin = SingletonNoMono<GameGlobalData>.Instance.energyRecoverTime - (subDate.Minutes % SingletonNoMono<GameGlobalData>.Instance.energyRecoverTime ) - 1;

            // The countdown only appears while owned energy is below energyRecoverValue; at or
            // above it, the cap message is shown.
            if (DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnEnergy] < SingletonNoMono<GameGlobalData>.Instance.energyRecoverValue)
            {
                EnergyTime.text = EnergyMin + "分" + NowSec + "秒后回复";
            }
            else
            {
                EnergyTime.text = "已达到补充上限";
            }
            EnergyTimeSec   = NowSec;

            // The energy count is rewritten on each seconds change too, so recovered energy shows
            // up without a data notification.
            EnergyNum.text = DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnEnergy].ToString();
        }

    }

    public void InfoRefresh()
    {
        GoldNum.text    = LocalNum(DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnGold], 0, false);
        DiamondNum.text = LocalNum(DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnDiamond], 0, false);
        EnergyNum.text  = DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnEnergy].ToString();
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals("GoldBtn"))
        {
            this.ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Gold);
        }
        else if (go.name.Equals("DiamondBtn"))
        {
            this.ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Diamond);
        }
        else if (go.name.Equals("EnergyBtn"))
        {
            this.ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Physic);
        }
    }

    public void GameInfoParam(object param)        //修改关卡界面数值
    {
        // Any exception from the refresh is swallowed, so the watcher callback never throws back
        // into BindingWatcher.
        try
        {
            InfoRefresh();
        }
        catch (Exception)
        {
        }
    }
}
