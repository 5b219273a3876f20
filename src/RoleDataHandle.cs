/*
 * Tracks each role's state bits and level in dictionaries taken from SystemConfig and written back
 * by SaveConfigData. RoleStateDic packs flags per role, with skill slots from bit 1 upward.
 * AddRoleLevel needs the unlock bit set, raises the level, clamps it at maxGrde and then sets each
 * skill bit whose unlock level has been reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleDataHandle
{
    public RoleDataHandle()
    {
        // PlayerData reads the save first, so the copies below are the loaded values, not defaults.
        _ = DataCenter.Instance.PlayerData;
        LoadConfigData();
    }

    public Dictionary<int, int> RoleStateDic { get; set; }
    public Dictionary<int, int> RoleLevelDic { get; set; }
    public int curRoleID { get; set; }

    public void ReInitRole(int roleID)
    {
        if (!RoleStateDic.ContainsKey(roleID) || !RoleLevelDic.ContainsKey(roleID))
        {
            return;
        }

        RoleStateDic[roleID] = 2;//role的第二位是默认开启 
        RoleLevelDic[roleID] = 1;
    }

    public void UnlockRole(int roleID)
    {
        if (!RoleStateDic.ContainsKey(roleID) || !RoleLevelDic.ContainsKey(roleID))
        {
            return;
        }

        RoleStateDic[roleID] |= 1;//role的第一位是解锁
    }
    public bool CheckRoleUnlock(int id)
    {
        if (!RoleStateDic.ContainsKey(id))
        {
            return false;
        }
        return (RoleStateDic[id] & 1) > 0;
    }

    /// <summary>
    /// With maxGrde 10 and level 8, num 2 tests 8 + 1 and simply adds, giving 10. num 3 tests 8 +
    /// 2, shows the tip and sets 10. So the tip appears only when the sum would pass the cap.
    /// </summary>
    public bool AddRoleLevel(int id, int num = 1)//升级，传级别做判断
    {
        if (!CheckRoleUnlock(id) || CheckIsLevelMax(id))
        {
            return false;
        }

        if (CheckIsLevelMax(id, num - 1))//升级后会到达最大等级
        {

			TipData tipData = new TipData(EnumDataDef.TipType.Confirm, "已到达最大等级");
            TipPanel Tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
            Tip.Show();
            RoleLevelDic[id] = ConfigDataT<RoleData>.dataMap[id].maxGrde;
        }
        else
        {
            RoleLevelDic[id] += num;
        }
        ConfigSkillUnlock(id);
        return true;
    }

    public bool CheckIsLevelMax(int id, int upLv = 0)
    {
        if (!RoleLevelDic.ContainsKey(id))
        {
            Logger.Error("No Such Role!");
            return false;
        }
        int lv = RoleLevelDic[id];
        return lv + upLv >= ConfigDataT<RoleData>.dataMap[id].maxGrde;
    }

    /// <summary>
    /// Level L maps to id + L - 1; for example, id 100 at level 3 gives 102. Throws if the id has
    /// no level entry.
    /// </summary>
    public int BindIdWithLevel(int id)
    {
        return RoleLevelDic[id] - 1 + id;
    }

    public bool CheckRoleSkillUnlock(int roleId, int skillPos)
    {
        int state = RoleStateDic[roleId];
        return (state & (1 << skillPos)) > 0;
    }

    /// <summary>
    /// Re-applies every grade already reached on each call. Bits that are already set stay set, and
    /// this never clears one.
    /// </summary>
    public void ConfigSkillUnlock(int roleID)
    {
        int lv = RoleLevelDic[roleID];
        List<int> lockGrade = ConfigDataT<RoleData>.dataMap[roleID].skillLockGrade;
        for (int i = 0; i < lockGrade.Count; i++)
        {
            if (lv >= lockGrade[i])
            {
                UnlockRoleSkill(roleID, i + 1);
            }

        }
    }

    public bool UnlockRoleSkill(int roleId, int skillPos)
    {
        if (!RoleStateDic.ContainsKey(roleId))
        {
            Logger.Error("No Such Role!");
            return false;
        }
        int state = RoleStateDic[roleId];
        if ((state & (1 << skillPos)) > 1)
            return false;
        state |= (1 << skillPos);

        RoleStateDic[roleId] = state;
		return true;
    }

    #region Config

    /// <summary>
    /// Reads these three values from SystemConfig.Instance. SaveConfigData writes the same three
    /// back and then calls SystemConfig.SaveConfig.
    /// </summary>
    public void LoadConfigData()
    {
		RoleStateDic = SystemConfig.Instance.RoleStateDic;
        RoleLevelDic = SystemConfig.Instance.RoleLevelDic;
        curRoleID = SystemConfig.Instance.curRoleID;
    }

    public void SaveConfigData()
    {
		SystemConfig.Instance.RoleStateDic = RoleStateDic;
        SystemConfig.Instance.RoleLevelDic = RoleLevelDic;
        SystemConfig.Instance.curRoleID = curRoleID;
        SystemConfig.SaveConfig();
    }

    #endregion
}
