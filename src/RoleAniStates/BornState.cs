/*
 * The role appears (at the start and on a revive): it stands, lands, and runs when the clip ends.
 */
namespace RoleAniStates
{
    public class BornState : BaseRoleState
    {
        public BornState()
        {
            aniName = AnimNameDefine.Born;
        }

        public override void Enter()
        {
            base.Enter();
            ySpeed = 0f;
            SetXMoveDelta(0f);
        }

        public override void OnAnimateEnd()
        {
            base.OnAnimateEnd();
            RevertToDefault();
        }
    }
}
