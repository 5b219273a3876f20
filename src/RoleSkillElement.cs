/*
 * Drives a role skill button. ShowInfo sets the slot, skill ID, lock overlay and icon. A click
 * goes through ButtonClick, which needs the skill to be unlocked, shown and off cooldown, with the
 * running role in an allowed state. UseIt sends the Magic1 or Magic2 input for slot 1 or 2, and
 * 0.1 seconds later checks the role's state; the configured cooldown starts only if the role
 * entered the matching magic state. LateUpdate counts the cooldown down and updates the text and
 * radial fill until it ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleSkillElement : UIButton
{
    /// <summary>
    /// False while a cooldown runs; LateUpdate sets it back to true when the cooldown ends.
    /// </summary>
    private bool m_bEnable = true;

    int RoleSkillID = 0;
    int index = 0;
    bool infoShown = false;
    Transform CDImg;
    Text CD_Txt;
    float m_fCDStartTime;
    float m_fCDTime;
    static Dictionary<string, int> ct;

    UIImage InfoImg,Unlock;

    bool Unlockflag = false;
    protected override void OnCreate()
    {
        base.OnCreate();
        CDImg = transform.Find("CD_Img");
        CD_Txt = transform.Find("CD_Img/CD_Txt").GetComponent<Text>();
        CDImg.gameObject.SetActive(false);
        InfoImg = GetElement<UIImage>("InfoImg");
        Unlock = GetElement<UIImage>("Unlock");
    }

    public void ShowInfo(int _index = 0,int _roleSkillID = 0,bool _unlocked = false)
    {
        infoShown = true;
        RoleSkillID = _roleSkillID;
        index = _index;
        Unlockflag = _unlocked;
        if (_unlocked)
        {
            Unlock.gameObject.SetActive(false);
        }
        else
        {
            Unlock.gameObject.SetActive(true);
        }
        // The icon path ends in the skill ID, so each skill needs a sprite named by its ID.
        InfoImg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(@"Image/BattleSpacePanel/" + _roleSkillID));
    }

    public void OnSkillClick(GameObject go)
    {
        ButtonClick();
    }

    public bool ButtonClick()
    {
        if (!Unlockflag)
        {
            return false;
        }
        if (!infoShown)
        {
            return false;
        }
        if (InitBeUse())
        {
            return false;
        }
        else if (EnableUse())
        {
            UseIt();
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool InitBeUse()
    {
        return !m_bEnable;
    }

    public bool EnableUse()
    {
        // A skill can be started only from these listed states; any other state rejects the click.
        switch (SingletonNoMono<RoleService>.Instance.GetRunningRole().GetcurRoleState())
        {
            case "run":
                return true;
            case "jump1":
                return true;
            case "jump2":
                return true;
            case "dash":
                return true;
            case "atk1":
                return true;
            case "atk2":
                return true;
            case "atk3":
                return true;
            case "magic1":
                return true;
            case "magic2":
                return true;
            default:
                return false;
        }
    }

    public void UseIt()
    {
        if (index == 1)
        {
            SingletonNoMono<RoleService>.Instance.GetRunningRole().SendInputEvent(RoleAniStates.RoleEventType.Magic1);
        }
        else if (index == 2)
        {
            SingletonNoMono<RoleService>.Instance.GetRunningRole().SendInputEvent(RoleAniStates.RoleEventType.Magic2);
        }
        // Invoke finds the method by its name string, so renaming IsSendInputSuccess breaks this
        // delayed check.
        Invoke("IsSendInputSuccess", 0.1f);
    }

    /// <summary>
    /// The cooldown starts only when the input took effect, so a rejected input leaves the button
    /// usable. Slots other than 1 and 2 never start a cooldown.
    /// </summary>
    public void IsSendInputSuccess()
    {
        if (SingletonNoMono<RoleService>.Instance.GetRunningRole().GetcurRoleState() == "magic1" && index == 1)
        {
            SetCD(ConfigDataT<RoleSkill>.dataMap[RoleSkillID].cd);
        }
        else if (SingletonNoMono<RoleService>.Instance.GetRunningRole().GetcurRoleState() == "magic2"&& index == 2)
        {
            SetCD(ConfigDataT<RoleSkill>.dataMap[RoleSkillID].cd);
        }
    }

    public void SetCD(float fCDTime)
    {
        // A zero or negative time leaves the button enabled.
        if (fCDTime > 0)
        {
            m_fCDStartTime = Time.time;
            m_bEnable = false;
            m_fCDTime = fCDTime;
            CDImg.gameObject.SetActive(true);
        }
    }

    void LateUpdate()
    {
        if (!m_bEnable)
        {
            float t = Time.time - m_fCDStartTime;
            // Shows the seconds left, rounded up: with 2.4 seconds left, (int)2.4 + 1 shows 3.
            CD_Txt.text = ((int)(m_fCDTime - t) + 1).ToString();
            if (t > m_fCDTime)
            {
                m_bEnable = true;
                CDImg.gameObject.SetActive(false);
            }
            // The fill falls from 1 toward 0 as the elapsed time t approaches the cooldown length.
            CDImg.GetComponent<Image>().fillAmount = 1 - (t / m_fCDTime);
        }
    }
}
