/*
 * Holds fixed Chinese text for prompts and messages as static read-only fields, so callers use a
 * field name instead of repeating literals.
 */
using UnityEngine;

public class UILanguage
{
    // Log
    public static readonly string QuitInfo = "你是否要离开游戏？";
    public static readonly string RoleUnlock = "当前角色未解锁";
    public static readonly string Proplacking = "道具不足";
    public static readonly string Engerylacking = "体力不足,无法闯关！";
    /// <summary>
    /// The {0} placeholder must be filled by a composite format call such as string.Format, and the
    /// embedded newline splits the text into two lines.
    /// </summary>
    public static readonly string EndlessInfo = "解锁条件\n通关闯关模式第{0}关";
    public static readonly string AwakeInfo = "敬请期待";
    public static readonly string StupidInfo = "温馨提示:当前数据已经配错,请更正";
    public static readonly string DailyHadInfo = "已经签到！";
    public static readonly string CongratulationInfo = "恭喜获得";
    public static readonly string HadGetInfo = "已经领取！";
    public static readonly string Activity = "暂无最新活动，敬请期待";
    public static readonly string Diamondlacking = "钻石不足";
    public static readonly string ExchangeError = "验证码有误!";
    public static readonly string LackTotem = "神秘图腾不足!";
    public static readonly string NoLotteryPower = "无抽奖权限!";
    public static readonly string LotteryException = "抽奖异常!";
}
