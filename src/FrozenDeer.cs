/// <summary>
/// Role subclass declaring no members, so Role's behaviour applies unchanged.
/// </summary>
public class FrozenDeer : Role
{

}
