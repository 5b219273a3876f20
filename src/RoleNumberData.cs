/// <summary>
/// Lazily created singleton over the Data/RoleNumberData table, loaded through InitData; the
/// getters read one column by row id through GetProperty. Both icon getters use int.Parse, so a
/// cell that isn't an integer makes them throw.
/// </summary>
public class RoleNumberData : IData
{
    public static readonly string fileName;

    private static RoleNumberData instance;
    private RoleNumberData()
    {
        InitData(@"Data/RoleNumberData");
    }

    public static RoleNumberData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoleNumberData();
            }

            return instance;
        }
    }
    /// <summary>
    /// Reloads from the same path the constructor used.
    /// </summary>
    public void RefreshData()
    {
        InitData(@"Data/RoleNumberData");
    }
    public string GetName(int id)
    {
        return GetProperty("Name", id);
    }
    public int GetRoloIconId(int id)
    {
        return int.Parse(GetProperty("RoloIconId", id));
    }
    public int GetPlayerIconId(int id)
    {
        return int.Parse(GetProperty("PlayerIconId", id));
    }
}
