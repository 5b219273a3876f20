/*
 * Drives a consumable prop button for the shield or magnet. ShowInfo shows the owned count; for
 * the magnet with none owned, it also shows the diamond price taken from the first
 * magnetPropConsume entry. A click goes through ButtonClick. When the button is off cooldown,
 * EnableUseIt spends one owned prop, or for the magnet the diamond price, and saves player data.
 * UseIt then applies the effect and starts a cooldown that the config gives in milliseconds.
 * LateUpdate counts the cooldown down and calls ShowInfo again when it ends.
 */
using EnumDataDef;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillElement : UIButton
{

    private bool m_bEnable = true;

    public PropDataName PropID;
    Image PropImg;
    Transform CDImg, DiamondImg, NumImg;
    Text CD_Txt, Diamond_Txt, Num_Txt;
    float m_fCDStartTime;
    float m_fCDTime;

    /// <summary>
    /// Holds the magnet price. Only ShowInfo fills it, so the price stays at the default value of 0
    /// until ShowInfo has taken the magnet branch.
    /// </summary>
    KeyValuePair<int, int> magnetConsume = new KeyValuePair<int, int>();

    protected override void OnCreate()
    {
        base.OnCreate();
        PropImg = transform.FindChild("InfoImg").GetComponent<Image>();
        CDImg = transform.Find("CD_Img");
        CD_Txt = transform.Find("CD_Img/CD_Txt").GetComponent<Text>();
        CDImg.gameObject.SetActive(false);
        DiamondImg = transform.Find("Diamond_Img");
        Diamond_Txt = transform.Find("Diamond_Img/Diamond_Txt").GetComponent<Text>();
        NumImg = transform.Find("Num_Img");
        Num_Txt = transform.Find("Num_Img/NumTxt").GetComponent<Text>();
    }
    protected override void OnShow()
    {
        base.OnShow();
        // Refreshes the count and price each time the element is shown.
        ShowInfo();
    }
    protected override void OnHide()
    {
        base.OnHide();
    }

    public void ShowInfo()
    {
        if (DataCenter.Instance.PlayerData.PropDataInfo[(int)PropID] > 0)
        {
            Num_Txt.text = DataCenter.Instance.PlayerData.PropDataInfo[(int)PropID].ToString();
            NumImg.gameObject.SetActive(true);
            DiamondImg.gameObject.SetActive(false);
        }
        else
        {
            NumImg.gameObject.SetActive(true);
            Num_Txt.text = "0";
            if (PropID == PropDataName.OwnShield)//如果是护盾-不做任何操作
            { }
            else
            if (PropID == PropDataName.OwnMagnet)//如果是磁铁-则要显示购买的钻石数量和价格
            {
                DiamondImg.gameObject.SetActive(true);
                    
                // Only the first entry is taken; its Value is the diamond price that is shown and
                // later charged.
                foreach (var item in SingletonNoMono<GameGlobalData>.Instance.magnetPropConsume)
                {
                    magnetConsume = item;
                    break;
                }
                Diamond_Txt.text = magnetConsume.Value.ToString();
            }
  
        }
       
    }
    public void ButtonClick()
    {
        if (InitBeUse()) return;
        if (EnableUseIt())
        {
            UseIt();
        }//使用
        else
        {
            if (PropID == PropDataName.OwnShield)
            {
                // Returning here while shields are owned means one is already open, because that
                // is the only case in which EnableUseIt refuses an owned shield.
                if (DataCenter.Instance.PlayerData.PropDataInfo[(int)PropID] > 0) return;
                // Pauses the game before opening the gift panel. The hide callback rewrites the
                // count when the panel closes.
                GameSceneManager.Instance.GameStop();
                SkillGiftPanel panel =this.ShowPanel<SkillGiftPanel>(UIPanelType.SkillGiftPanel);
                panel.OnPanelHide = delegate()
                {
                    Num_Txt.text = DataCenter.Instance.PlayerData.PropDataInfo[(int)PropID].ToString();
                };
                
            }//护盾（非钻石购买）
            else if (PropID == PropDataName.OwnMagnet)//磁铁
            {
                DataCenter.Instance.PlayerData.MinusProp((int)PropDataName.OwnDiamond, magnetConsume.Value);
            }

        }
    }

    public bool InitBeUse()
    {
        return !m_bEnable;
    }

    public bool EnableUseIt()
    {
        if (DataCenter.Instance.PlayerData.PropDataInfo[(int)PropID] > 0)//自身包里的道具足够，直接返回
        {
            // An open shield keeps the prop unspent, and ButtonClick then stops at its owned-count
            // check.
            if (PropID == PropDataName.OwnShield && SingletonNoMono<RoleService>.Instance.GetRunningRole().IsOpenShield())//如果已经开启护盾则不消耗护盾
            {
                return false;
            }
            DataCenter.Instance.PlayerData.MinusProp((int)PropID, 1);//扣除礼包消耗数量
            DataCenter.Instance.PlayerData.SaveConfigData();	//更新玩家数据
            return true;
        }
        if (PropID == PropDataName.OwnShield)//如果是护盾-不做任何操作
        { }
        else
        if (PropID == PropDataName.OwnMagnet && DataCenter.Instance.PlayerData.PropDataInfo[(int)PropDataName.OwnDiamond] >= magnetConsume.Value)//如果是磁铁-扣除金币
        {
            DataCenter.Instance.PlayerData.MinusProp((int)PropDataName.OwnDiamond, magnetConsume.Value);
            DataCenter.Instance.PlayerData.SaveConfigData();	//更新玩家数据
            return true;
        }
        return false;
    }

    public void UseIt()
    {
        if (PropID == PropDataName.OwnShield)
        {
            // Config cooldowns are in milliseconds; for example, 15000 becomes 15 seconds.
            SetCD(SingletonNoMono<GameGlobalData>.Instance.shieldPropCd * 0.001f);
            SingletonNoMono<RoleService>.Instance.GetRunningRole().Shield();
        }
        else if (PropID == PropDataName.OwnMagnet)
        {
            SetCD(SingletonNoMono<GameGlobalData>.Instance.magnetPropCd * 0.001f);
            SingletonNoMono<RoleService>.Instance.GetRunningRole().Magnet((int)PropID);
        }

    }

    public void SetCD(float fCDTime)
    {
        if (fCDTime > 0)
        {
            m_fCDStartTime = Time.time;
            m_bEnable = false;
            m_fCDTime = fCDTime;
            CDImg.gameObject.SetActive(true);
            // Hides the count and price while the cooldown overlay shows; ShowInfo restores the
            // count when the cooldown ends.
            DiamondImg.gameObject.SetActive(false);
            NumImg.gameObject.SetActive(false);
        }
    }

    void LateUpdate()
    {
        if (!m_bEnable)
        {
            float t = Time.time - m_fCDStartTime;
            // Shows the seconds left, rounded up: with 0.3 seconds left it shows 1.
            CD_Txt.text = ((int)(m_fCDTime - t) + 1).ToString();
            if (t > m_fCDTime)
            {
                m_bEnable = true;
                CDImg.gameObject.SetActive(false);
                // Redraws the count and price, since a prop or diamonds may have been spent.
                ShowInfo();

            }
            CDImg.GetComponent<Image>().fillAmount = 1 - (t / m_fCDTime);
        }
    }
}
