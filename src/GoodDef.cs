/// <summary>
/// Two goods ids held as static readonly ints rather than constants.
/// </summary>
public class GoodDef
{
    public static readonly int BE_BIGGER_ID = 1000;

    public static readonly int BLOOD_ID = 10002;
}
