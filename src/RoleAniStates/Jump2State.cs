/*
 * Double jump: a second push up in the air (RoleData.jumpCountY[2]), no third; the role runs
 * again when it lands.
 */
namespace RoleAniStates
{
    public class Jump2State : BaseRoleState
    {
        private float jumpSpeed;

        public Jump2State()
        {
            aniName = AnimNameDefine.Jump2;
            jumpSpeed = ConfigDataT<RoleData>.dataMap[curRole.Id].jumpCountY[2];
        }

        public override void Enter()
        {
            base.Enter();
            ySpeed = jumpSpeed;
            curRole.SetYMoveDelta(ySpeed);
            AudioManager.Instance.PlayAudio("jump", curRole.transform, false, true, EnumDataDef.AudioType.Sound, 1f);
            EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.DoubleJump);
            GameData.Instance.MultJumprNum++;
        }

        public override void Execute()
        {
            base.Execute();
            if (charaCont.isGrounded && ySpeed <= 0f)
            {
                ReverToDefault();
            }
        }

        public override void InputEvent(RoleEventType type)
        {
            base.InputEvent(type);
            switch (type)
            {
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
