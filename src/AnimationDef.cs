using System.Collections.Generic;

/// <summary>
/// 动作名称定义
/// </summary>
public class AnimationDef
{
    /// <summary>
    /// 第一击攻击
    /// </summary>
    public const string Attack1FSM = "Attack1FSM";

    /// <summary>
    /// 第二击攻击
    /// </summary>
    public const string Attack2FSM = "Attack2FSM";

    /// <summary>
    /// 第三击攻击
    /// </summary>
    public const string Attack3FSM = "Attack3FSM";

	/// <summary>
	/// 走开状态
	/// </summary>
	public const string AwayFSM = "AwayFSM";

	/// <summary>
	/// 受攻击
	/// </summary>
	public const string BehitFSM = "BehitFSM";

	/// <summary>
	/// 诞生动作
	/// </summary>
	public const string BornFSM = "BornFSM";

	/// <summary>
	/// 冲刺动作
	/// </summary>
	public const string DashFSM = "DashFSM";

	/// <summary>
	/// 取消冲刺
	/// </summary>
	public const string DeDashFSM = "DeDashFSM";

	/// <summary>
	/// 第一空中跺脚
	/// </summary>
	public const string Drop1FSM = "Drop1FSM";

	/// <summary>
	/// 第二空中跺脚
	/// </summary>
	public const string Drop2FSM = "Drop2FSM";

	/// <summary>
	/// 飞行
	/// </summary>
	public const string FlyFSM = "FlyFSM";

    /// <summary>
    /// 第一跳
    /// </summary>
    public const string Jump1FSM = "Jump1FSM";

    /// <summary>
    /// 第二跳
    /// </summary>
    public const string Jump2FSM = "Jump2FSM";

	/// <summary>
	/// 持续跑
	/// </summary>
	public const string KeepRunFSM = "KeepRunFSM";

    /// <summary>
    /// 失败动作
    /// </summary>
    public const string LoseFSM = "LoseFSM";

    /// <summary>
    /// 第一击技能
    /// </summary>
    public const string Magic1FSM = "Magic1FSM";

    /// <summary>
    /// 第二击技能
    /// </summary>
    public const string Magic2FSM = "Magic2FSM";

	/// <summary>
	/// 第三击技能
	/// </summary>
	public const string Magic3FSM = "Magic3FSM";

	/// <summary>
	/// 第一单腿原地打转
	/// </summary>
	public const string Peak1FSM = "Peak1FSM";

	/// <summary>
	/// 第二单腿原地打转
	/// </summary>
	public const string Peak2FSM = "Peak2FSM";

	/// <summary>
	/// 再次诞生
	/// </summary>
	public const string RebornFSM = "RebornFSM";

	/// <summary>
	/// 跑步开始
	/// </summary>
	public const string StartRunFSM = "StartRunFSM";

    /// <summary>
    /// 胜利动作
    /// </summary>
    public const string WinFSM = "WinFSM";

    /// <summary>
    /// 着地动作
    /// </summary>
    public const string Land1FSM = "Land1FSM";

    static Dictionary<string, int> AnimationTypeDic = new Dictionary<string, int>();

    public static int GetAnimationType(string animaName)
    {
        if (AnimationTypeDic.Count == 0)
        {
            AnimationTypeDic.Add("atk1", 1);
            AnimationTypeDic.Add("atk2", 2);
            AnimationTypeDic.Add("atk3", 3);
            AnimationTypeDic.Add("magic1", 4);
            AnimationTypeDic.Add("magic2", 5);
            AnimationTypeDic.Add("magic3", 6);
        }

        if (AnimationTypeDic.ContainsKey(animaName))
        {
            return AnimationTypeDic[animaName];
        }
        return 0;
    }
}
