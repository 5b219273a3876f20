/*
 * The role runs forward at the run's speed; jump (from the ground), attack and the two skills
 * start from here.
 */
namespace RoleAniStates
{
    /// <summary>
    /// Entering sets the role's horizontal speed once from GameData.RunSpeed. Each input goes
    /// through the shared base handling first, then sets an Animator trigger; the state changes
    /// only when the Animator follows that trigger.
    /// </summary>
    public class RunState : BaseRoleState
    {
        public RunState()
        {
            aniName = AnimNameDefine.Run;
        }

        public override void Enter()
        {
            base.Enter();
            SetXMoveDelta(GameData.Instance.RunSpeed);
        }

        public override void InputEvent(RoleEventType type)
        {
            // The shared events (lose, win, revive, dash, flip) are handled there; the switch
            // below adds only the run-specific inputs.
            base.InputEvent(type);
            switch (type)
            {
                case RoleEventType.Jump:
                    // A role that runs off a ledge stays in this state while airborne, and this
                    // check keeps it from jumping there.
                    if (charaCont.isGrounded)
                    {
                        Trigger(AnimNameDefine.Jump1);
                    }
                    break;
                case RoleEventType.Attack:
                    Trigger(AnimNameDefine.Attack1);
                    break;
                case RoleEventType.Magic1:
                    Trigger(AnimNameDefine.Magic1);
                    break;
                case RoleEventType.Magic2:
                    Trigger(AnimNameDefine.Magic2);
                    break;
            }
        }
    }
}
