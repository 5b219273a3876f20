/*
 * Base of the role's animation states. Each state is keyed by the name of its clip (AniName):
 * the role enters it when that clip begins. The role, its CharacterController and Animator are
 * taken from RoleService when the state is built, so they can be read in subclass constructors.
 * Every state falls under the role's gravity, and the events every state answers the same way
 * (lose, win, revive, dash, flip) are handled here.
 */
using UnityEngine;

namespace RoleAniStates
{
    public class BaseRoleState
    {
        /// <summary>
        /// Vertical speed of the role, shared by its states so a jump carries over into an attack.
        /// </summary>
        protected static float ySpeed;

        protected string aniName;
        protected Role curRole;
        protected CharacterController charaCont;
        protected Animator ani;

        public BaseRoleState()
        {
            curRole = SingletonNoMono<RoleService>.Instance.GetRunningRole();
            charaCont = curRole.CharaCont;
            ani = curRole.RoleAnimator;
        }

        public string AniName
        {
            get { return aniName; }
        }

        public virtual void Enter()
        {
        }

        /// <summary>
        /// Each physics step: pressed to the ground while standing on it, else falling.
        /// </summary>
        public virtual void Execute()
        {
            if (charaCont.isGrounded && ySpeed <= 0f)
            {
                ySpeed = -1f;
            }
            else
            {
                ySpeed -= curRole.Gravity * Time.deltaTime;
            }
            curRole.SetYMoveDelta(ySpeed);
        }

        public virtual void Exit()
        {
        }

        public virtual void OnAnimateEnd()
        {
        }

        public virtual void InputEvent(RoleEventType type)
        {
            switch (type)
            {
                case RoleEventType.Lose:
                    ani.Play(AnimNameDefine.Lose);
                    break;
                case RoleEventType.Win:
                    ani.Play(AnimNameDefine.Win);
                    break;
                case RoleEventType.Reborn:
                    ani.Play(AnimNameDefine.Born);
                    break;
                case RoleEventType.Dash:
                    ani.Play(AnimNameDefine.Dash);
                    break;
                case RoleEventType.DashEnd:
                    RevertToDefault();
                    break;
                case RoleEventType.Flip:
                    ani.Play(AnimNameDefine.Flip);
                    break;
            }
        }

        /// <summary>
        /// Back to the role's default state: running, or dashing while a buff lasts.
        /// </summary>
        protected void RevertToDefault()
        {
            ani.Play(curRole.DefaultAnimate);
        }

        protected void Trigger(string stateName)
        {
            ani.SetTrigger(AnimNameDefine.GetTrigger(stateName));
        }

        protected void SetXMoveDelta(float xOffset)
        {
            curRole.SetXMoveDelta(xOffset);
        }
    }
}
