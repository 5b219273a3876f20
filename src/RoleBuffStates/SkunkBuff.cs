/*
 * Buff whose effect also carries a Bullet. Enter shows the effect, initialises that Bullet with
 * zeros, switches to Dash, zooms the camera out and starts the buff music. Exit restores Run, the
 * camera and the audio, and Interrupted reuses Exit.
 */
using UnityEngine;

namespace RoleBuffStates
{
	public class SkunkBuff : BaseBuff
	{
		private void CacheCollider()
		{
		}

		public override void Enter()
		{
			base.Enter();
			this.buffTime = 999f;
			this.skunkEffect = this.ShowBuffEffect("40017");
			if (this.curRole != null)
			{
				// The Bullet component sits on the effect transform that ShowBuffEffect returned,
				// which is also kept in skunkEffect.
				this.bullet = this.skunkEffect.GetComponent<Bullet>();
				this.bullet.Init(0f, 0f, 0);
			}
			this.curRole.DefaultAnimate = AnimNameDefine.Dash;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.Dash);
			GameData.Instance.normalFsm.ZoomOutCamera();
			AudioManager.Instance.PlayAudio("eggskill_Skunk", GameData.Instance.Player.transform, true, true, EnumDataDef.AudioType.BgMusic, 1f);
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
			this.curRole.DefaultAnimate = AnimNameDefine.Run;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.DashEnd);
			GameData.Instance.normalFsm.RecoverCamera();
			AudioManager.Instance.StopAudio("eggskill_Skunk");
		}

		private float buffTime;

		private Bullet bullet;

		private Transform skunkEffect;
	}
}
