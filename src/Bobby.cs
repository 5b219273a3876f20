/// <summary>
/// Role subclass with an empty body, so Role's behaviour applies unchanged.
/// </summary>
public class Bobby : Role
{

}
