
/*
 * Lose clip state: Enter only zeroes horizontal movement, and the empty OnAnimateEnd keeps the
 * role here.
 */
namespace RoleAniStates
{
	public class LoseState : BaseRoleState
	{
		public LoseState()
		{
			this.aniName = AnimNameDefine.Lose;
		}

		public override void Enter()
		{
			this.SetXMoveDelta(0f);
		}

		public override void OnAnimateEnd()
		{
		}

		public override void Exit()
		{
			base.Exit();
		}
	}
}
