/*
 * Manages a player's pets through three dictionaries taken from SystemConfig: an exp total per
 * pet, a bitmask per pet and a count per food. A pet's level is never stored. CheckOutPetLv
 * derives it by counting the config exp thresholds the pet has met, and sets the skill bit for
 * each level it finds. Exp gains and level-ups go through the level and max-level checks, and the
 * max-level check can open a tip panel. Changes reach storage only when SaveConfigData writes the
 * dictionaries back and calls SystemConfig.SaveConfig.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetDataHandle
{
	

	/// <summary>
	/// Holds cumulative exp, compared against the config exp thresholds; it is not reset per level.
	/// </summary>
	public Dictionary<int,int> PetExpDic;		//宠物经验池
	/// <summary>
	/// Bit 0 marks the pet unlocked, and bits 1 and up mark skills; GetPetSkills reads bits 1 to 4.
	/// </summary>
	public Dictionary<int,int> PetStateDic;		//宠物技能状态池  每个二进制位为状态  0/1
	public Dictionary<int,int> PetFoodDic;		//宠物食物

	public PetDataHandle()
	{
		// PlayerData reads the save first, so the copies below are the loaded values, not defaults.
		_ = DataCenter.Instance.PlayerData;
		LoadConfigData ();
	}

	//当前宠物
	public int curPetId{get;set;}

	/// <summary>
	///解锁宠物
	/// </summary>
	/// <param name="petId">Pet identifier.</param>
	public void UnlockPet(int petId)
	{
		// Requires the pet in both dictionaries; sets bit 0 only and leaves the skill bits as they
		// are.
		if (!PetExpDic.ContainsKey (petId) || !PetStateDic.ContainsKey (petId)) 
		{
			return;
		}
		PetStateDic [petId] = PetStateDic [petId] | 1;
	}

	//检查某个宠物是否解锁
	public bool CheckPetUnlock(int id)
	{
		if(!PetStateDic.ContainsKey(id))
		{
			return false;
		}
		
		return (PetStateDic [id] & 1) > 0;
	}


	/// <summary>
	/// 这个宠物项目对应的宠物是否存在
	/// </summary>
	/// <returns><c>true</c>, if is pet was checked, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool CheckIsPet(int id)
	{
		if(PetStateDic.ContainsKey(id))
		{
			return true;
		}
		return false;
	}



	//增加某个宠物的经验
	public bool AddPetExp(int id, int exp)
	{
		if(!PetExpDic.ContainsKey(id))
		{
			return false;
		}
		int oldlv = CheckOutPetLv (id);
		int testexp = PetExpDic [id] + exp;
		//是否升级
		if (CheckIsLevelMax (id)) {
			return false;
		} else {

			// Levels up at most once per call, keeping the overflow. Example: thresholds [100,
			// 300], exp 80, add 50 gives testexp 130 > 100, so AddPetLevel sets exp to 100 and the
			// 30 extra brings it to 130. A testexp of exactly 100 takes the else branch.
			if(testexp > ConfigDataT<PetData>.dataMap[id].exp[oldlv-1])
			{
				AddPetLevel (id,1);
				PetExpDic [id] += testexp - ConfigDataT<PetData>.dataMap [id].exp [oldlv - 1];
			}
			else
			{
				PetExpDic [id] += exp;
			}
		}
		return true;
	}

	//检查是否已经到达最大等级
	public bool CheckIsLevelMax(int id)
	{
		int newlv = CheckOutPetLv (id);
		//到达等级上限
		if (newlv >= ConfigDataT<PetData>.dataMap [id].exp.Count+1) {
			TipData tips = new TipData(EnumDataDef.TipType.Confirm, "已到达最大等级", null);
			TipPanel tipPanel=GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tips);
			tipPanel.Show ();
			return true;
		}
		return false;
	}

	//检查等级
	public int CheckOutPetLv(int id)
	{
		//根据经验判断宠物解锁技能
		List<int> exp = ConfigDataT<PetData>.dataMap[id].exp;
		int newlv = 1;
		// Level is 1 plus the number of thresholds met. Example: thresholds [100, 300] with exp
		// 150 gives level 2 and sets skill bit 2, so this read also writes PetStateDic.
		for(int i = 0; i < exp.Count; i++)
		{
			if(PetExpDic[id] >= exp[i])
			{//解锁技能，升级等级
				newlv++;
				UnlockPetSkill(id,newlv);

			}
		}
		return newlv;
	}

	//升一级
	public bool AddPetLevel(int id, int num = 1)
	{
		int oldlv = CheckOutPetLv (id);
		//到达等级上限
		if (CheckIsLevelMax (id)) {
			return false;
		} else {
				// Sets exp to the current level's threshold, the lowest value that reads as the
				// next level. Example: level 1 with thresholds [100, 300] gives exp 100, level 2;
				// the following call sets the new skill bit.
				PetExpDic [id] = ConfigDataT<PetData>.dataMap [id].exp [oldlv - 1];
				CheckOutPetLv (id);
		}

		return true;
	}

	//检查某个技能是否解锁
	public bool CheckPetSkillUnlock(int petId, int skillPos)
	{
		// Uses the indexer directly, so an unknown pet id throws KeyNotFoundException.
		int curState = PetStateDic[petId];
		return (curState & (1 << skillPos)) > 0;
	}

	public bool UnlockPetSkill(int petId, int skillPos)
	{
		if(!PetStateDic.ContainsKey(petId))
		{
			Logger.Error("No Such PetID!");
			return false;
		}
		int curState = PetStateDic[petId];
		// For positions 1 and up, returns false when the bit is already set; otherwise it sets the
		// bit and stores the new mask.
		if((curState & (1 << skillPos)) > 1)
		{
			return false;
		}
		curState |= (1 << skillPos);
		PetStateDic[petId] = curState;
		return true;
	}

	//检查食物是否足够
	public bool CheckFoodEnough(int id, int num = 1)
	{
		if(!PetFoodDic.ContainsKey(id))
		{
			Logger.Error("No Such Food!");
			return false;
		}
		if(PetFoodDic[id] < num)
		{
			return false;
		}

		return true;
	}

	//增加某个食物
	public void AddPetFood(int id, int num)
	{
		if(!PetFoodDic.ContainsKey(id))
		{
			Logger.Error("No Such Food!");
			return;
		}
		PetFoodDic[id] += num;
	}

	//减少某个食物
	public bool MinusPetFood(int id, int num = 1)
	{
		if(!PetFoodDic.ContainsKey(id))
		{
			Logger.Error("No Such Food!");
			return false;
		}
		// Subtracts only when the stock covers num, so a failed call leaves the count unchanged.
		if(PetFoodDic[id] < num)
		{
			return false;
		}
		PetFoodDic[id] -= num;
		return true;
	}

	//增加初始能量
	public void AddPetStartPower()
	{
	}

	//增加结束能量
	public void AddPetUseupPower()
	{
	}

	//获取某个宠物已解锁的技能
	public int[] GetPetSkills(int petId)
	{
		if(!PetStateDic.ContainsKey(petId))
		{
			Logger.Error("No Such PetID!");
			return null;
		}
		int nCurNum = 0;
		int[] skillArr = new int[4];
		int curState = PetStateDic[petId];
		// Packs set bits 1 to 4 at the front of a fixed four-slot array, leaving unused slots at
		// 0. Example: state 11 (binary 1011) gives [1, 3, 0, 0].
		for(int i = 1; i <= skillArr.Length; ++i)
		{
			if((curState & (1 << i)) > 0)
			{
				skillArr[nCurNum] = i;
				nCurNum++;
			}
		}

		return skillArr;
	}

	public  void LoadConfigData()
	{
		
		// Replaces all four working values with SystemConfig's current values; any unsaved changes
		// held here are discarded.
		this.PetStateDic = SystemConfig.Instance.PetStateDic;
		this.curPetId = SystemConfig.Instance.curPetId;
		this.PetExpDic = SystemConfig.Instance.PetExpDic;
		this.PetFoodDic = SystemConfig.Instance.PetFoodDic;
	}
	
	public void SaveConfigData()
	{
		//宠物经验池
		SystemConfig.Instance.PetExpDic =this.PetExpDic;

		//宠物状态池
		SystemConfig.Instance.PetStateDic = this.PetStateDic;

		//当前宠物
		SystemConfig.Instance.curPetId = curPetId;

		//宠物食物
		SystemConfig.Instance.PetFoodDic = this.PetFoodDic;

	
		// Runs after the four assignments, so the persisted config includes the current pet data.
		SystemConfig.SaveConfig();
	}

}
