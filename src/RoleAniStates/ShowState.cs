/*
 * State that plays the Show clip and otherwise defers to BaseRoleState.
 */
namespace RoleAniStates
{
	public class ShowState : BaseRoleState
	{
		public ShowState()
		{
			this.aniName = AnimNameDefine.Show;
		}

		public override void Enter()
		{
			base.Enter();
		}

		public override void Exit()
		{
			base.Exit();
		}
	}
}
