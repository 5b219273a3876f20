/*
 * Adds score for a picked-up prop and checks whether the current pet has an unlocked skill. Both
 * read the PropData and PetData config maps. The score path calls IsHasSkill(52001) to decide
 * whether to add the pet's skill value as a bonus.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class PetSkillUtil
{
    public void Init()
    {
    }

    public static void PetScoreSkill(int flyId = 0, int itemId = 0)
    {
        int score = 0;
        // A flyId of 0 adds getScore. A flyId of 1 adds uiScore plus the skill bonus, so uiScore
        // 10 and skill value 5 add 15. Other values add nothing.
        if (flyId == 0)
        {
            score = ConfigDataT<PropData>.dataMap[itemId].getScore;
            GameData.Instance.AddScore(score);
        }
        else if (flyId == 1)
        {
            score = ConfigDataT<PropData>.dataMap[itemId].uiScore;
            if (PetSkillUtil.IsHasSkill(PetSkillNameDef.SKILL_1))
            {
                score = score + ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[PetSkillNameDef.SKILL_1];
            }
            GameData.Instance.AddScore(score);
        }
    }




    public static bool IsHasSkill(int skillId)
    {
        PetDataHandle handle = DataCenter.Instance.PetDataHandle;

        int petId = handle.curPetId;

        // Pet id 0 means no pet, so the answer is always false.
        if (petId == 0) return false;




        Dictionary<int, int> skillData = ConfigDataT<PetData>.dataMap[petId].skill;
        // skillPos is the skill's one-based position in the dictionary's enumeration order, and it
        // is passed as the unlock index. For example, the third entry checks index 3.
        int skillPos = 1;
        foreach (KeyValuePair<int, int> kv in skillData)
        {
            if (kv.Key == skillId)
            {
                return handle.CheckPetSkillUnlock(petId, skillPos);
            }
            skillPos++;
        }

        return false;
    }
}
