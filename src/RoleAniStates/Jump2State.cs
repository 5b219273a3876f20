/*
 * Double jump: a second push up in the air (RoleData.jumpCountY[2]), no third; the role runs
 * again when it lands.
 */
namespace RoleAniStates
{
    public class Jump2State : Jump1State
    {
        public Jump2State() : base(AnimNameDefine.Jump2, 2)
        {
        }

        protected override void OnJump()
        {
            EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.DoubleJump);
            GameData.Instance.MultJumprNum++;
        }
    }
}
