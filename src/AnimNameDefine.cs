/*
 * Names of the role's animator states; each role state is keyed by the name of its clip, and a
 * state's trigger has the same name.
 */
public static class AnimNameDefine
{
    public const string Born = "born";
    public const string Run = "run";
    public const string Dash = "dash";
    public const string Attack1 = "atk1";
    public const string Attack2 = "atk2";
    public const string Attack3 = "atk3";
    public const string Magic1 = "magic1";
    public const string Magic2 = "magic2";
    public const string Magic3 = "magic3";
    public const string Jump1 = "jump1";
    public const string Jump2 = "jump2";
    public const string Flip = "flip";
    public const string Lose = "lose";
    public const string Win = "win";
    public const string Show = "show";

    /// <summary>
    /// The animator trigger that starts the state named name.
    /// </summary>
    public static string GetTrigger(string name)
    {
        return name;
    }
}
