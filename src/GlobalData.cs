/// <summary>
/// Generic key-value row: each id pairs a type label with a value kept as text, which callers must
/// convert themselves.
/// </summary>
public class GlobalData : ConfigDataT<GlobalData>
{
    private const string CONFIG_PATH = "Data/XML/GlobalData";
    public static readonly string fileName = CONFIG_PATH;
    /// <summary>
    /// 全局表
    /// </summary>
    public int id
    {
        get;
        set;
    }
    public string type
    {
        get;
        set;
    }
    public string value
    {
        get;
        set;
    }
}
