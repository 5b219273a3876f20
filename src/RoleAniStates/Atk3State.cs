/*
 * Last step of the melee combo: it loads the "atk3" effect and hit boxes and plays its sound on
 * Enter.
 */
using EnumDataDef;
using UnityEngine;

namespace RoleAniStates
{
	public class Atk3State : AttackBase
	{
		public Atk3State()
		{
			this.aniName = AnimNameDefine.Attack3;
			effectName = ConfigDataT<RoleData>.dataMap[curRole.Id].effect["atk3"];
			this.initBoxs();
		}

		public override void Enter()
		{
			base.Enter();
			AudioManager.Instance.PlayAudio("attack3", this.curRole.transform, false, false, EnumDataDef.AudioType.Sound, 1f);
		}

		public override void InputEvent(RoleEventType type)
		{
			base.InputEvent(type);
			switch (type)
			{
			// There is no Attack case, so attack input ends the chain here. Only a jump (when
			// grounded) or either magic input leaves early.
			case RoleEventType.Jump:
				if (this.charaCont.isGrounded)
				{
					this.Trigger(AnimNameDefine.Jump1);
				}
				break;
			case RoleEventType.Magic1:
				this.Trigger(AnimNameDefine.Magic1);
				break;
			case RoleEventType.Magic2:
				this.Trigger(AnimNameDefine.Magic2);
				break;
			}
		}

		public override void OnAnimateEnd()
		{
			base.OnAnimateEnd();
			// Reverts whenever the clip ends, since no follow-up attack is possible.
			base.RevertToDefault();
		}
	}
}
