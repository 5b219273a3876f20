/*
 * SkillBase state bound to the Magic3 clip; it adds only the animation name.
 */
namespace RoleAniStates
{
	public class Skill3State : SkillBase
	{
		public Skill3State()
		{
			this.aniName = AnimNameDefine.Magic3;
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
