/*
 * Caches Animator hashes from Animator.StringToHash for the attack, skill, attack-back, skill-back
 * and drop names, so callers pass ints to the Animator instead of hashing strings on every call.
 * The hashed strings match the "atk" and "magic" keys that AnimationDef.GetAnimationType maps to
 * types 1–6.
 */
using UnityEngine;

public class AnimatorNameDefine
{
    public static readonly int Attack1 = Animator.StringToHash("atk1");
    public static readonly int Attack2 = Animator.StringToHash("atk2");
    public static readonly int Attack3 = Animator.StringToHash("atk3");

    public static readonly int Attack1Back = Animator.StringToHash("atk1back");
    public static readonly int Attack2Back = Animator.StringToHash("atk2back");
    public static readonly int Attack3Back = Animator.StringToHash("atk3back");

    public static readonly int Skill1 = Animator.StringToHash("magic1");
    public static readonly int Skill2 = Animator.StringToHash("magic2");
    public static readonly int Skill3 = Animator.StringToHash("magic3");

    public static readonly int Skill1Back = Animator.StringToHash("magic1back");
    public static readonly int Skill2Back = Animator.StringToHash("magic2back");
    public static readonly int Skill3Back = Animator.StringToHash("magic3back");

    public static readonly int Drop1 = Animator.StringToHash("drop1");
    public static readonly int Drop2 = Animator.StringToHash("drop2");
}
