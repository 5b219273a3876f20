/*
 * Shop table access. GoodsStruct holds one id/count pair. ShopSystemData is a lazily created
 * singleton over Data/ShopSystemData whose getters read a column by id through GetProperty.
 * GetPropContent and GetMoneycontent turn a cell such as "1001:2|1002:5" into the pairs (1001,2)
 * and (1002,5).
 */
using System.Collections.Generic;

public class GoodsStruct : AbstractStruct
{
    public GoodsStruct()
    {
    }

    /// <summary>
    /// 道具Id
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    public int num { get; set; }
}

public class ShopSystemData : IData
{
    private static ShopSystemData instance;
    private ShopSystemData()
    {
        InitData(@"Data/ShopSystemData");
    }

    public static ShopSystemData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShopSystemData();
            }

            return instance;
        }
    }
    public void RefreshData()
    {
        InitData(@"Data/ShopSystemData");
    }
    public float GetPrice(int Id)
    {
        // Parses the cell as a float and throws on non-numeric text; GetPriceString returns the
        // same cell unparsed.
        return float.Parse(GetProperty("Price", Id));
    }
    public string GetPriceString(int Id)
    {
        return GetProperty("Price", Id);
    }

    public List<GoodsStruct> GetPropContent(int Id)
    {
        string propStrContent = GetProperty("PropContent", Id);
        List<GoodsStruct> listGoodsStruct = new List<GoodsStruct>();

        // An empty cell or "0" means no content and returns null rather than an empty list, so
        // callers must check for null; the list created above is then discarded.
        if (string.IsNullOrEmpty(propStrContent) || propStrContent == "0")
        {
            return null;
        }

        string[] cells = propStrContent.Split('|');
        for (int i = 0; i < cells.Length; ++i)
        {
            // Each cell needs "id:count"; a cell without ':' makes cell[1] throw, and a trailing
            // '|' leaves an empty cell that int.Parse rejects.
            string[] cell = cells[i].Split(':');
            GoodsStruct stru = new GoodsStruct();
            stru.id = int.Parse(cell[0]);
            stru.num = int.Parse(cell[1]);
            listGoodsStruct.Add(stru);
        }
        return listGoodsStruct;
    }

   
    /// <summary>
    /// Reads the Explain column of the row.
    /// </summary>
    public string GetPriceLanguage(int Id)
    {
        return GetProperty("Explain", Id);
    }
    public List<GoodsStruct> GetMoneycontent(int Id)
    {
        string propStrContent = GetProperty("Moneycontent", Id);
        List<GoodsStruct> listGoodsStruct = new List<GoodsStruct>();

        // Uses the same "0" or empty rule as GetPropContent and returns null for it.
        if (string.IsNullOrEmpty(propStrContent) || propStrContent == "0")
        {
            return null;
        }
        string[] cells = propStrContent.Split('|');
        for (int i = 0; i < cells.Length; ++i)
        {
            string[] cell = cells[i].Split(':');
            GoodsStruct stru = new GoodsStruct();
            stru.id = int.Parse(cell[0]);
            stru.num = int.Parse(cell[1]);
            listGoodsStruct.Add(stru);
        }
        return listGoodsStruct;
    }
}
