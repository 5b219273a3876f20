/// <summary>
/// 音频名称定义
/// </summary>
public class AudioNameDef  {
	
    
    /// <summary>
    /// 跳跃音频 
    /// </summary>
    public const string jump = "jump";
    
    /// <summary>
    /// 下落音频
    /// </summary>
    public const string grounded = "grounded";

    /// <summary>
    /// 翻滚跳音频
    /// </summary>
    public const string flip = "flip";

    /// <summary>
    /// 地面轻击音频
    /// </summary>
    public const string attack1 = "attack1";

    /// <summary>
    /// 跳跃轻击音频
    /// </summary>
    public const string attack2 = "attack2";

    /// <summary>
    /// 跳跃重击音频
    /// </summary>
    public const string attack3 = "attack3";

    /// <summary>
    /// 宠物受惊音频
    /// </summary>
    public const string petVoice = "petVoice";

    /// <summary>
    /// 受攻击音频
    /// </summary>
    public const string behit = "behit";

    /// <summary>
    /// 跑步失败音频
    /// </summary>
    public const string lose = "lose";

    /// <summary>
    /// 跑步胜利音频
    /// </summary>
    public const string win = "win";


    /// <summary>
    /// 死亡音频-Boss怪
    /// </summary>
    public const string bossDead = "boss_dead";

    /// <summary>
    /// 音频-受冰块伤害
    /// </summary>
    public const string action_behit_ice = "action_behit_ice";

    /// <summary>
    /// 音频-受石头伤害
    /// </summary>
    public const string action_behit_rock = "action_behit_rock";

    /// <summary>
    /// 音频-受木头伤害
    /// </summary>
    public const string action_behit_wood = "action_behit_wood";

    /// <summary>
    ///  音频-受怪物伤害
    /// </summary>
    public const string monsterBehit = "action_behit_monster";

    /// <summary>
    /// 音频-碎石块
    /// </summary>
    public const string ggbond = "ggbond";

    /// <summary>
    /// 购买不成功
    /// </summary>
    public const string nobuy = "nobuy";

    /// <summary>
    /// 按钮点击-暂停
    /// </summary>
    public const string UI_pause = "UI_pause";

    /// <summary>
    /// 背景-跑步场景1 -动态
    /// </summary>
    public const string background_noend = "background_run";

    /// <summary>
    /// 背景-战斗场景2 -静态
    /// </summary>
    public const string background_battle = "background_candy";

    /// <summary>
    /// 单个UI界面打开
    /// </summary>
    public const string UI_common_open = "UI_common_open";

    /// <summary>
    /// 疾冲
    /// </summary>
    public const string action_dash = "action_dash";

    /// <summary>
    /// 单个UI界面关闭
    /// </summary>
    public const string UI_common_close = "UI_common_close";

    /// <summary>
    /// UI界面中单一按钮点击
    /// </summary>
    public const string UI_common_button = "UI_common_button";

    /// <summary>
    /// 道具-红萝卜
    /// </summary>
    public const string item_missile = "item_missile";

    /// <summary>
    /// 道具-坦克炮弹
    /// </summary>
    public const string item_tancuan = "item_tancuan";

    /// <summary>
    /// 跑步失败
    /// </summary>
    public const string UI_lose = "UI_lose";
    /// <summary>
    /// 主界面加载
    /// </summary>
    public const string UI_main = "UI_main";

    /// <summary>
    /// 角色1选择
    /// </summary>
    public const string UI_select = "UI_select";

    /// <summary>
    /// 升级
    /// </summary>
    public const string UI_reward = "UI_levelup";

    /// <summary>
    /// 宠物捡东西
    /// </summary>
    public const string zutiqu = "zutiqu";

    /// <summary>
    /// item_bell  骰子、时间轴
    /// </summary>
    public const string item_bell = "item_bell";


    /// <summary>
    /// "item_shield"
    /// </summary>
    public const string item_shield = "item_shield";

    /// <summary>
    /// 音频-磁铁
    /// </summary>
    public const string item_magnet = "item_magnet";


    /// <summary>
    /// 音频-野猪被击中
    /// </summary>
    public const string action_pig_atk = "action_pig_atk";

    /// <summary>
    /// 音频-野猪冲到人
    /// </summary>
    public const string item_pigheadball = "item_pigheadball";


    /// <summary>
    /// "item_other"
    /// </summary>
    public const string item_other = "item_other";

    /// <summary>
    /// 角色选择切换
    /// </summary>
    public const string UI_change = "UI_change";

    /// <summary>
    /// 界面-跑步成功 
    /// </summary>
    public const string UI_win = "UI_win";

    /// <summary>
    /// 商店
    /// </summary>
    public const string UI_shop = "UI_shop";

    /// <summary>
    /// 宠物吃东西
    /// </summary>
    public const string UI_peteat = "UI_peteat";

    /// <summary>
    /// 战斗升级
    /// </summary>
    public const string UI_levelup = "UI_levelup";

    /// <summary>
    /// 地刺
    /// </summary>
    public const string item_stab = "item_stab";


    /// <summary>
    /// 火点燃
    /// </summary>
    public const string burn = "burn";

    /// <summary>
    /// item_rock
    /// </summary>
    public const string item_rock = "item_rock";

    /// <summary>
    /// item_wood
    /// </summary>
    public const string item_wood = "item_wood";

    /// <summary>
    ///item_bouns 弹簧
    /// </summary>
    public const string item_bouns = "item_bouns";


    /// <summary>
    /// 主界面进入
    /// </summary>
    public const string UI_gamestart = "UI_gamestart";

    /// <summary>
    /// 场景转换
    /// </summary>
    public const string UI_sceneswitch = "UI_sceneswitch";

    /// <summary>
    /// "exclamation"  持续奔跑的剑阵
    /// </summary>
    public const string exclamation = "exclamation";

    /// <summary>
    /// eggskill_open 开出金色蛋音效
    /// </summary>
    public const string eggskill_open = "eggskill_open";

    /// <summary>
    /// eggskill_Cheeta	提取豹子技能的音效
    /// </summary>
    public const string eggskill_Cheeta = "eggskill_Cheeta";

    /// <summary>
    /// eggskill_Rhino		提取犀牛技能的音效
    /// </summary>
    public const string eggskill_Rhino = "eggskill_Rhino";

    /// <summary>
    /// eggskill_Eagle	提取鹰技能的音效
    /// </summary>
    public const string eggskill_Eagle = "eggskill_Eagle";

    /// <summary>
    /// eggskill_Armadillo	提取犰狳技能的音效
    /// </summary>
    public const string eggskill_Armadillo = "eggskill_Armadillo";


    /// <summary>
    /// eggskill_Skunk	提取臭鼬技能的音效
    /// </summary>
    public const string eggskill_Skunk = "eggskill_Skunk";

    /// <summary>
    /// “boom”为通用抛射物撞击音效
    /// </summary>
    public const string boom = "boom";


    public static readonly string[] GetItemVoice = { "item_get0", "item_get0", "item_get0", "item_get0", "item_get0",
												     "item_get0", "item_get0", "item_get0", "item_get0", "item_get0" ,
                                                     "item_get0", "item_get0", "item_get0", "item_get0", "item_get0",};
    
    
    public static readonly string[] GetCoinVoice = { "item_coin0", "item_coin0", "item_coin0", };

    /// <summary>
    /// 礼包界面弹出
    /// </summary>
    public const string GiftUI = "GiftUI";

    /// <summary>
    /// 角色技能
    /// </summary>
    public const string Role_skill = "Role_skill";
}
