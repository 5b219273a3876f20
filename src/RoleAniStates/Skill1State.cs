/*
 * Magic1 skill state. The constructor reads the role's first skill id and its "skill1" effect from
 * config. Enter adds a voice clip named curRoleID + "_01", such as "3_01" for id 3.
 */
using EnumDataDef;
using UnityEngine;

namespace RoleAniStates
{
	public class Skill1State : SkillBase
	{
		public Skill1State()
		{
			this.aniName = AnimNameDefine.Magic1;
			this.magiBoxs = new BoxCollider[1];
			// skillID must be set before initSkillTarget, which passes it to the skill component's
			// Init.
			this.skillID = ConfigDataT<RoleData>.dataMap[this.curRole.Id].skillList[0];
			effectName = ConfigDataT<RoleData>.dataMap[curRole.Id].effect["skill1"];
			this.initSkillTarget();
		}

		public override void Enter()
		{
			base.Enter();
			AudioManager.Instance.PlayAudio(DataCenter.Instance.RoleDataHandle.curRoleID + "_01", this.curRole.transform, false, true, EnumDataDef.AudioType.Sound, 1f);
		}

		public override void InputEvent(RoleEventType type)
		{
			base.InputEvent(type);
			if (type == RoleEventType.Jump)
			{
				this.Trigger(AnimNameDefine.Jump1);
			}
			else if (type == RoleEventType.Magic2)
			{
				this.Trigger(AnimNameDefine.Magic2);
			}
		}

		public override void Exit()
		{
			base.Exit();
		}
	}
}
