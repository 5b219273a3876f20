/*
 * Plays the Flip clip and holds it until a FlipEnd input event, which reverts to the default
 * animation. The empty OnAnimateEnd stops the clip's end from doing this.
 */
using EnumDataDef;

namespace RoleAniStates
{
	public class FlipState : BaseRoleState
	{
		public FlipState()
		{
			this.aniName = AnimNameDefine.Flip;
		}

		public override void Enter()
		{
		}

		public override void InputEvent(RoleEventType type)
		{
			base.InputEvent(type);
			if (type == RoleEventType.FlipEnd)
			{
				base.RevertToDefault();
			}
		}

		public override void Execute()
		{
			if (this.charaCont.isGrounded)
			{
				AudioManager.Instance.PlayAudio("grounded", this.curRole.transform, false, false, EnumDataDef.AudioType.Sound, 1f);
			}
		}

		public override void OnAnimateEnd()
		{
		}

		public override void Exit()
		{
		}
	}
}
