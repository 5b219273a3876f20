/*
 * Effect resource identifiers held as string constants. Most are five-digit numeric strings, and
 * GiftPackage2 is a named key. Fly and EagleEffect hold the same value, so both names refer to one
 * effect.
 */
using UnityEngine;

/// <summary>
/// These are const strings, so their values are compiled into every caller, and changing one means
/// rebuilding each assembly that uses it.
/// </summary>
public class EffectNameDef  {

    // 跑步吸附（持续）
    public const string RunSoot				= "40001";
    // 着陆吸附（短暂）          		
    public const string LandSoot			= "40002";
    // 落点吸附        		             
    public const string VacatedSoot			= "40003";
    // 无敌道具
    public const string Shield				= "40004";
    // 无敌破碎
    public const string ShieldBreak			= "40005";
    // 飞行
    public const string Fly					= "40006";
    // 进食
    public const string EatParticle			= "40007";
    // 进食(骰子)
    public const string PigHeadEatParticle	= "40021";
	// 变大
	public const string Bigger				= "40011";
	// 磁铁
	public const string Magnets				= "40013";
	// 木箱破碎
	public const string WoodenBox			= "40014";
	// 摇铃
	public const string Bell		        = "40015";
	// 怪物受击
	public const string MonsterInjury		= "40022";
	// 角色受伤
	public const string RoleInjury			= "40027";
    // 石箱破碎
	public const string StoneBox			= "40040";
    // 野猪被捡起来后主角身上出发的火焰特效
    public const string FirePig             = "40018";
    // 火焰道具的火焰特效
    public const string FireItem            = "40019";

    // 角色刷新的礼盒特效
    public const string BornEffect          = "40069";

    // 出发区域触发符
    public const string TriggerTargetLandEffect = "40082";

    // 蹦床
    public const string TrampolineEffect = "40070";

    //怪物出现特效
    public const string BossAppearEffect = "40091";

    //龙虾礼包特效【50002】
    public const string GiftPackage2 = "libao_02";

    //犀牛技能特效
    public const string RhinocerosEffect = "40012";

    //臭鼬技能特效
    public const string SkunkEffect = "40017";

    /// <summary>
    /// 猎豹技能特效
    /// </summary>
    public const string CheetaEffect = "40049";

    /// <summary>
    /// 犰狳技能特效
    /// </summary>
    public const string ArmadilloEffect = "40030";

    /// <summary>
    /// 老鹰技能特效
    /// </summary>
    public const string EagleEffect = "40006";
}
