/// <summary>
/// Bundles an event id, an id and a score, all set by the constructor.
/// </summary>
public class MonsterTotalInfo : AbstractStruct
{
    public int EventID;
    public int ID;
    public int Score;

    public MonsterTotalInfo(int eventID, int id, int score)
    {
        EventID = eventID;
        ID = id;
        Score = score;
    }
}
