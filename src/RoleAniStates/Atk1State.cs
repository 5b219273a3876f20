/*
 * First step of the melee combo. The constructor loads the role's "atk1" effect name from config
 * and sets up hit boxes, and Enter plays the swing sound and clears atkPressed. An attack input,
 * from the event or the Q key, moves on to Attack2 and sets the flag. When the clip ends, the role
 * returns to the default animation only if no follow-up was pressed.
 */
using EnumDataDef;
using UnityEngine;

namespace RoleAniStates
{
	public class Atk1State : AttackBase
	{
		public Atk1State()
		{
			this.aniName = AnimNameDefine.Attack1;
			if (atkBoxs == null || atkBoxs.Count == 0)
			{
				if (curRole != null)
				{
					initBoxs();
				}
			}
			atkPressed = false;
			effectName = ConfigDataT<RoleData>.dataMap[curRole.Id].effect["atk1"];
			this.initBoxs();
		}

		public override void Enter()
		{
			base.Enter();
			AudioManager.Instance.PlayAudio("attack1", this.curRole.transform, false, true, EnumDataDef.AudioType.Sound, 1f);
			this.atkPressed = false;
		}

		public override void InputEvent(RoleEventType type)
		{
			base.InputEvent(type);
			switch (type)
			{
			case RoleEventType.Attack:
			{
				// normalizedTime is the share of the clip played, e.g. 0.3 at 30%. Before the
				// halfway point Attack2 goes through Trigger, and after it Animator.Play starts
				// Attack2 at once.
				if (this.ani.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.5f)
				{
					this.Trigger(AnimNameDefine.Attack2);
				}
				else
				{
					this.ani.Play(AnimNameDefine.Attack2);
				}
				this.atkPressed = true;
				break;
			}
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

		public override void Execute()
		{
			base.Execute();
			if (Input.GetKeyDown(KeyCode.Q))
			{
				if (this.ani.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.5f)
				{
					this.Trigger(AnimNameDefine.Attack2);
				}
				else
				{
					this.ani.Play(AnimNameDefine.Attack2);
				}
				this.atkPressed = true;
			}
		}

		public override void OnAnimateEnd()
		{
			base.OnAnimateEnd();
			if (!this.atkPressed)
			{
				base.RevertToDefault();
			}
		}

		private bool atkPressed;
	}
}
