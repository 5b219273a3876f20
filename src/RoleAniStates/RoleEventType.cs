/*
 * Lists role event kinds numbered 0 to 11 with no gaps, and Attack is the default.
 */
namespace RoleAniStates
{
    public enum RoleEventType
    {
        Attack = 0,
        Jump = 1,
        Dash = 2,
        DashEnd = 3,
        Flip = 4,
        FlipEnd = 5,
        Magic1 = 6,
        Magic2 = 7,
        EggMagic = 8,
        Lose = 9,
        Reborn = 10,
        Win = 11,
    }
}
