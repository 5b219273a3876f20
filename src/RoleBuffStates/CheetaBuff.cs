/*
 * Speed buff. Enter raises the horizontal move delta to 5, shows its effect, switches the default
 * animation to Dash, zooms the camera out and starts the buff music. Interrupted and Exit repeat
 * the same restore steps rather than one calling the other.
 */
using UnityEngine;

namespace RoleBuffStates
{
	public class CheetaBuff : BaseBuff
	{
		public override void Enter()
		{
			base.Enter();
			this.buffTime = 999f;
			this.ShowBuffEffect("40049");
			this.curRole.SetXMoveDelta(5f);
			this.curRole.DefaultAnimate = AnimNameDefine.Dash;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.Dash);
			GameData.Instance.normalFsm.ZoomOutCamera();
			AudioManager.Instance.PlayAudio("eggskill_Cheeta", GameData.Instance.Player.transform, true, true, EnumDataDef.AudioType.BgMusic, 1f);
		}

		public override bool Execute()
		{
			return true;
		}

		public override void Interrupted()
		{
			base.Interrupted();
			// Restores a fixed delta of 3, not whatever value was in place before Enter.
			this.curRole.SetXMoveDelta(3f);
			this.curRole.DefaultAnimate = AnimNameDefine.Run;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.DashEnd);
			GameData.Instance.normalFsm.RecoverCamera();
			AudioManager.Instance.StopAudio("eggskill_Cheeta");
		}

		public override void Exit()
		{
			base.Exit();
			this.curRole.SetXMoveDelta(3f);
			this.curRole.DefaultAnimate = AnimNameDefine.Run;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.DashEnd);
			GameData.Instance.normalFsm.RecoverCamera();
			AudioManager.Instance.StopAudio("eggskill_Cheeta");
		}

		private float buffTime;
	}
}
