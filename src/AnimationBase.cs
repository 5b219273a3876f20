/// <summary>
/// One action of a role's AnimBaseController: the type of its CurAnimation and of the entries of
/// its AnimationDic. No caller reads a member of it.
/// </summary>
public class AnimationBase
{
}
