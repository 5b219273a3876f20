/*
 * Low-gravity buff. Enter sets the role's Gravity to 6, shows its effect, switches to Dash, zooms
 * out and starts the buff music. Exit restores gravity, the Run animation, the camera and the
 * audio, and Interrupted reuses Exit.
 */
using UnityEngine;

namespace RoleBuffStates
{
	public class EagleBuff : BaseBuff
	{
		public override void Enter()
		{
			base.Enter();
			this.buffTime = 999f;
			this.ShowBuffEffect("40006");
			this.curRole.Gravity = 6f;
			this.curRole.DefaultAnimate = AnimNameDefine.Dash;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.Dash);
			GameData.Instance.normalFsm.ZoomOutCamera();
			AudioManager.Instance.PlayAudio("eggskill_Eagle", GameData.Instance.Player.transform, true, true, EnumDataDef.AudioType.BgMusic, 1f);
		}

		public override bool Execute()
		{
			return true;
		}

		public override void Interrupted()
		{
			base.Interrupted();
			this.Exit();
		}

		public override void Exit()
		{
			base.Exit();
			// Restores from DefaultGravity rather than from a value saved in Enter.
			this.curRole.Gravity = this.curRole.DefaultGravity;
			this.curRole.DefaultAnimate = AnimNameDefine.Run;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.DashEnd);
			GameData.Instance.normalFsm.RecoverCamera();
			AudioManager.Instance.StopAudio("eggskill_Eagle");
		}

		private float buffTime;

		private Transform CheetaEffect;
	}
}
