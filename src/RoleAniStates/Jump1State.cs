/*
 * First jump: the role leaves the ground at the role's first jump speed (RoleData.jumpCountY[1])
 * and runs again when it lands; jumping again in the air is the double jump.
 */
namespace RoleAniStates
{
    public class Jump1State : BaseRoleState
    {
        private float jumpSpeed;

        public Jump1State() : this(AnimNameDefine.Jump1, 1)
        {
        }

        /// <summary>A jump of the given state name at the role's jumpCountY[jump].</summary>
        protected Jump1State(string name, int jump)
        {
            aniName = name;
            jumpSpeed = ConfigDataT<RoleData>.dataMap[curRole.Id].jumpCountY[jump];
        }

        public override void Enter()
        {
            base.Enter();
            ySpeed = jumpSpeed;
            curRole.SetYMoveDelta(ySpeed);
            AudioManager.Instance.PlayAudio("jump", curRole.transform, false, true, EnumDataDef.AudioType.Sound, 1f);
            OnJump();
        }

        protected virtual void OnJump()
        {
            EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Jump);
        }

        public override void Execute()
        {
            base.Execute();
            if (charaCont.isGrounded && ySpeed <= 0f)
            {
                RevertToDefault();
            }
        }

        public override void InputEvent(RoleEventType type)
        {
            base.InputEvent(type);
            switch (type)
            {
                case RoleEventType.Jump:
                    if (aniName == AnimNameDefine.Jump1)
                    {
                        Trigger(AnimNameDefine.Jump2);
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
