/*
 * Shield buff for the running role. Enter shows its effect, turns the shield on, makes Dash the
 * default animation, zooms the camera out and starts the buff music. Exit undoes each of these,
 * and Interrupted runs Exit after the base cleanup.
 */
using UnityEngine;

namespace RoleBuffStates
{
	public class ArmadilloBuff : BaseBuff
	{
		public override void Enter()
		{
			base.Enter();
			this.buffTime = 999f;
			this.ShowBuffEffect("40030");
			SingletonNoMono<RoleService>.Instance.GetRunningRole().Shield();
			this.curRole.DefaultAnimate = AnimNameDefine.Dash;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.Dash);
			GameData.Instance.normalFsm.ZoomOutCamera();
			AudioManager.Instance.PlayAudio("eggskill_Armadillo", GameData.Instance.Player.transform, true, true, EnumDataDef.AudioType.BgMusic, 1f);
		}

		public override bool Execute()
		{
			// Turns the shield back on whenever it is found closed. The result is always true,
			// whereas InjuryBuff returns false once its time is up.
			if (!SingletonNoMono<RoleService>.Instance.GetRunningRole().IsOpenShield())
			{
				SingletonNoMono<RoleService>.Instance.GetRunningRole().Shield();
			}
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
			SingletonNoMono<RoleService>.Instance.GetRunningRole().CancelShield();
			this.curRole.DefaultAnimate = AnimNameDefine.Run;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.DashEnd);
			GameData.Instance.normalFsm.RecoverCamera();
			AudioManager.Instance.StopAudio("eggskill_Armadillo");
		}

		private float buffTime;
	}
}
