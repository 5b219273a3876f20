/*
 * Serves lottery draw settings from the Data/LotterySystemData table through a singleton that is
 * created on first access. Each getter reads one column for a draw id through GetProperty, then
 * splits or parses the raw text. GetLotteryReward turns the Item column into a new list of reward
 * entries on every call, and RefreshData reloads the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckDrawStruct : AbstractStruct
{
    public int id { get; set; }
    public int num { get; set; }
    public int randNum { get; set; }
}

public class LotterySystemData : IData
{
    public static readonly string fileName;
    List<LuckDrawStruct> luckDrawStruct;
    private LotterySystemData()
    {
        InitData("Data/LotterySystemData");
    }

    static LotterySystemData instance;

    public static LotterySystemData Instance
    {
        get { if (instance == null) { instance = new LotterySystemData(); } return instance; }
    }

    public void RefreshData()
    {
        this.InitData("Data/LotterySystemData");
    }

    public int GetAllRandom(int id)
    {
        return int.Parse(GetProperty("AllRandom", id));
    }

    public string[] GetRole(int id)
    {
        return GetProperty("Role", id).Split('|');
    }

    /// <summary>
    /// The Consume text is split on ':' and the parts are returned unparsed, so callers must read
    /// each position themselves.
    /// </summary>
    public string[] GetConsume(int id)
    {
        return GetProperty("Consume", id).Split(':');
    }

    /// <summary>
    /// Item holds '|'-separated entries of three ':'-separated integers. For example,
    /// "101:5:30|102:1:70" yields (id 101, num 5, randNum 30) and (id 102, num 1, randNum 70). A
    /// segment with fewer fields or non-numeric text throws.
    /// </summary>
    public List<LuckDrawStruct> GetLotteryReward(int id)
    {
        string item = GetProperty("Item", id);
        luckDrawStruct = new List<LuckDrawStruct>();
        string[] itemDetail = item.Split('|');
        for (int i = 0; i < itemDetail.Count(); i++)
        {
            string[] fields = itemDetail[i].Split(':');
            LuckDrawStruct luckdraw = new LuckDrawStruct();
            luckdraw.id = int.Parse(fields[0]);
            luckdraw.num = int.Parse(fields[1]);
            luckdraw.randNum = int.Parse(fields[2]);
            luckDrawStruct.Add(luckdraw);
        }
        return luckDrawStruct;
    }
}
