/*
 * String keys for the three attack and three skill effects; the skill keys use "skill", not the
 * "magic" names used for animations.
 */
using UnityEngine;

public class EffectName
{
    public const string ATK1 = "atk1";

    public const string ATK2 = "atk2";

    public const string ATK3 = "atk3";

    public const string SKILL1 = "skill1";

    public const string SKILL2 = "skill2";

    public const string SKILL3 = "skill3";
}
