/*
 * RunState that plays the Dash clip; its empty Enter skips RunState's Enter.
 */
using UnityEngine;

namespace RoleAniStates
{
	public class DashState : RunState
	{
		public DashState()
		{
			this.aniName = AnimNameDefine.Dash;
		}

		public override void Enter()
		{
		}
	}
}
