/*
 * Defines the monster table row read from Data/XML/MonsterData and a parser for its material text.
 * MonsterMaterial splits that text into up to three paths, which are returned by position as
 * normal, injury and walk. Any missing path comes back as an empty string.
 */
using System;
using System.Collections.Generic;

public class MonsterData : ConfigDataT<MonsterData>
{
    public static readonly string fileName = "Data/XML/MonsterData";
    public int id { get; set; }
    public string name { get; set; }
    public string type { get; set; }
    public string dieEffect { get; set; }
    public int moveSpeed { get; set; }
    public int attackPlayerDist { get; set; }
    public int killScore { get; set; }
    public int hurtDist { get; set; }
    public int Hurt { get; set; }
    // JsonFx.Json.JsonReader 会将JSON类型转化为C# 类型
    // 例如: JSON 文件中一个数值类型如果是 32768 将会转为 整型
    // 这里提供特殊的解析方案
    public string material { get; set; }
    public int Hp { get; set; }
}

public class MonsterMaterial
{
    private List<string> details = new List<string>();

    /// <summary>
    /// Expects '|'-separated segments and keeps only the second ':'-separated field of each, in
    /// order. For "a:m1|b:m2", details becomes [m1, m2], so WalkPath is empty. A segment without
    /// ':' throws IndexOutOfRangeException.
    /// </summary>
    public MonsterMaterial(string text)
    {
        string[] param = text.Split("|"[0]);
        for (int i = 0; i < param.Length; i++)
        {
            string[] detail = param[i].Split(":"[0]);
            details.Add(detail[1]);
        }
    }

    public string NormalPath
    {
        get
        {
            if (details.Count > 0)
            {
                return details[0];
            }
            return string.Empty;
        }
    }

    public string InjuryPath
    {
        get
        {
            if (details.Count > 1)
            {
                return details[1];
            }
            return string.Empty;
        }
    }

    public string WalkPath
    {
        get
        {
            if (details.Count > 2)
            {
                return details[2];
            }
            return string.Empty;
        }
    }
}
