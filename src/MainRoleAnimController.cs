/*
 * The role's animation controller as the egg skill show sees it: it stops and restarts the role
 * by speed.
 */
public class MainRoleAnimController : AnimBaseController
{
    public void SetSpeed(float speed)
    {
        CurSpeed = speed;
    }
}
