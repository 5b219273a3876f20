/*
 * Enter records skillID in GameData, starts the skill component with effectName, adds one to
 * FlyUseNum and reports one SprintCnt step. Exit ends the skill.
 */
using UnityEngine;

namespace RoleAniStates
{
	public class SkillBase : BaseRoleState
	{
		public override void Enter()
		{
			base.Enter();
			GameData.Instance.UsingSkillId = skillID;
			skillTarget.DoSkill(effectName);
			GameData.Instance.FlyUseNum++;
			EndlessTaskManager.Instance.SendTaskMsg(
				EnumDataDef.EndlessTaskType.SprintCnt, 1);
		}

		public override void Exit()
		{
			base.Exit();
			skillTarget.EndSkill();
		}

		/// <summary>
		/// Looks up the child transform named after AniName, so subclasses must set aniName and
		/// skillID before calling it.
		/// </summary>
		protected void initSkillTarget()
		{
			skillTarget = curRole.transform.FindChild(AniName).GetComponent<SkillInterface>();
			skillTarget.Init(skillID, null);
		}

		protected BoxCollider[] magiBoxs;

		protected SkillInterface skillTarget;

		protected int skillID;

		protected string effectName;
	}
}
