/*
 * Attack buff. Enter doubles GameData.Atk, shows its effect, switches to Dash, zooms out and
 * starts the buff music. Exit undoes these, and Interrupted reuses Exit.
 */
using UnityEngine;

namespace RoleBuffStates
{
	public class RhinocerosBuff : BaseBuff
	{
		public override void Enter()
		{
			base.Enter();
			this.buffTime = 999f;
			this.ShowBuffEffect("40012");
			GameData.Instance.Atk *= 2;
			this.curRole.DefaultAnimate = AnimNameDefine.Dash;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.Dash);
			GameData.Instance.normalFsm.ZoomOutCamera();
			AudioManager.Instance.PlayAudio("eggskill_Rhino", GameData.Instance.Player.transform, true, true, EnumDataDef.AudioType.BgMusic, 1f);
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
			// Atk is reloaded from RoleAttrData under the key BindIdWithLevel builds from the
			// current role id. Exit therefore sets the configured value instead of halving the
			// doubled one.
			int key = DataCenter.Instance.RoleDataHandle.BindIdWithLevel(DataCenter.Instance.RoleDataHandle.curRoleID);
			GameData.Instance.Atk = ConfigDataT<RoleAttrData>.dataMap[key].atk;
			this.curRole.DefaultAnimate = AnimNameDefine.Run;
			this.curRole.SendInputEvent(RoleAniStates.RoleEventType.DashEnd);
			GameData.Instance.normalFsm.RecoverCamera();
			AudioManager.Instance.StopAudio("eggskill_Rhino");
		}

		private float buffTime;
	}
}
