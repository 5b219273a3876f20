/*
 * Win clip state. Enter stops horizontal movement and turns the running role 180 degrees about the
 * vertical axis, and the empty OnAnimateEnd keeps the role in this state.
 */
using UnityEngine;

namespace RoleAniStates
{
	public class WinState : BaseRoleState
	{
		public WinState()
		{
			this.aniName = AnimNameDefine.Win;
		}

		public override void Enter()
		{
			this.SetXMoveDelta(0f);
			SingletonNoMono<RoleService>.Instance.GetRunningRole().transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
			this.timer = 3f;
		}

		public override void OnAnimateEnd()
		{
		}

		public override void Execute()
		{
			base.Execute();
		}

		public override void Exit()
		{
			base.Exit();
		}

		private float timer;
	}
}
