/*
 * Magic2 skill state. The constructor reads the role's second skill id (skillList[1]) and its
 * "skill2" effect. Enter adds a voice clip named curRoleID + "_02", such as "3_02" for id 3.
 */
using EnumDataDef;
using UnityEngine;

namespace RoleAniStates
{
	public class Skill2State : SkillBase
	{
		public Skill2State()
		{
			this.aniName = AnimNameDefine.Magic2;
			// Set before initSkillTarget, which hands skillID to the skill component's Init.
			this.skillID = ConfigDataT<RoleData>.dataMap[this.curRole.Id].skillList[1];
			this.magiBoxs = new BoxCollider[1];
			effectName = ConfigDataT<RoleData>.dataMap[curRole.Id].effect["skill2"];
			this.initSkillTarget();
		}

		public override void Enter()
		{
			base.Enter();
			AudioManager.Instance.PlayAudio(DataCenter.Instance.RoleDataHandle.curRoleID + "_02", this.curRole.transform, false, true, EnumDataDef.AudioType.Sound, 1f);
		}

		public override void InputEvent(RoleEventType type)
		{
			base.InputEvent(type);
			if (type == RoleEventType.Jump)
			{
				this.Trigger(AnimNameDefine.Jump1);
			}
			else if (type == RoleEventType.Magic1)
			{
				this.Trigger(AnimNameDefine.Magic1);
			}
		}

		public override void Exit()
		{
			base.Exit();
		}
	}
}
