/*
 * Holds level config rows from Data/XML/PassData and a handle over the player's level progress.
 * PassDataHandle copies six progress values out of SystemConfig.Instance when it is constructed.
 * Callers then change its properties. SaveConfigData writes all six values back and calls
 * SystemConfig.SaveConfig to persist them, so changes to the counters reach SystemConfig only
 * through that call.
 */
using System.Collections.Generic;

public class PassData : ConfigDataT<PassData>
{
    private const string CONFIG_PATH = "Data/XML/PassData";
    public static readonly string fileName = CONFIG_PATH;

    public int BattleSpaceId { get; set; }
    public int MapId { get; set; }
    public int HangHarm { get; set; }
    public int passRewards { get; set; }
    public int RunRate { get; set; }
    public Dictionary<int, int> gameMode { get; set; }
    public Dictionary<int, int> dieFly { get; set; }
    public string star2Content { get; set; }
    public string star3Content { get; set; }
    public string BGMusic { get; set; }

    //第一次通关从这里获取
    public int twoStar { get; set; }
    public int twoStarValue { get; set; }
    public int threeStar { get; set; }
    public int threeStarValue { get; set; }
    public List<int> starAward { get; set; }
}

public class PassDataHandle
{
    /// <summary>
    /// This value is a public field, unlike the other progress values, but it is loaded and saved
    /// the same way.
    /// </summary>
    public int curGamePass = 0;
    public PassDataHandle()
    {
        // PlayerData reads the save first, so the copies below are the loaded values, not defaults.
        _ = DataCenter.Instance.PlayerData;
        LoadConfigData();
    }

    public int MaxPassCount { get; set; }

    public int curUnlockPass { get; set; }

    public Dictionary<int, int> PassInfo { get; set; }//保存关卡评分

    public List<int> HighScores { get; set; }

    public List<int> Rank { get; set; }
    

    /// <summary>
    /// Can be called again to discard unsaved changes and reread the current values from
    /// SystemConfig.
    /// </summary>
    public void LoadConfigData()
    {
        MaxPassCount = SystemConfig.Instance.MaxPassCount;
        curUnlockPass = SystemConfig.Instance.curUnlockPass;
        curGamePass = SystemConfig.Instance.curGamePass;
        PassInfo = SystemConfig.Instance.PassInfo;
        HighScores = SystemConfig.Instance.HighScores;
        Rank = SystemConfig.Instance.Rank;
    }

    /// <summary>
    /// All six values are written back before SaveConfig runs. Any of them changed directly on
    /// SystemConfig since the last LoadConfigData are therefore overwritten by this handle's
    /// copies.
    /// </summary>
    public void SaveConfigData()
    {
        SystemConfig.Instance.MaxPassCount = MaxPassCount;
        SystemConfig.Instance.curUnlockPass = curUnlockPass;
        SystemConfig.Instance.curGamePass = curGamePass;
        SystemConfig.Instance.PassInfo = PassInfo;
        SystemConfig.Instance.HighScores = HighScores;
        SystemConfig.Instance.Rank = Rank;
        SystemConfig.SaveConfig();
    }
}
