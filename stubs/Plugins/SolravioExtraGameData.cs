// Stands in for the Android SDK's role data record; the game only names it as a parameter type.
public class SolravioExtraGameData
{
}
