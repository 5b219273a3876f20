/// <summary>
/// Gift pack row holding an int id, a name and four independent code strings (egameCode,
/// unicomCode, meegoCode, mmCode), bound to the fixed table location in fileName.
/// </summary>
public class CashData : ConfigDataT<CashData>
{
    private const string CONFIG_PATH = "Data/XML/CashData";
    public static readonly string fileName = CONFIG_PATH;

    /// <summary>
    /// 礼包表
    /// </summary>
    public int id
    {
        get;
        set;
    }
    public string name
    {
        get;
        set;
    }
    public string egameCode
    {
        get;
        set;
    }
    public string unicomCode
    {
        get;
        set;
    }
    public string meegoCode
    {
        get;
        set;
    }
    public string mmCode
    {
        get;
        set;
    }

}
