/*
 * Defines buff ids and a buff state contract whose Execute returns a bool, unlike IFSM's, and
 * which adds Interrupted.
 */
namespace RoleBuffStates
{
    public enum BuffEnum
    {
        InjuryBuff = 0,
        CheetaBuff = 53001,
        RhinocerosBuff = 53002,
        EagleBuff = 53003,
        ArmadilloBuff = 53004,
        SkunkBuff = 53005,
    }

    public interface IBuffFSM
    {
        void Enter();
        bool Execute();
        void Interrupted();
        void Exit();
    }
}
