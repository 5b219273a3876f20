/*
 * The role's animator states by name (AnimNameDefine), as an enum.
 */
public class AniStates
{
    public enum AnimatorState
    {
        born,
    }
}
