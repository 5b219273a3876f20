/*
 * Effects of the run on the role's view: a hit that kills shakes the camera, dash buffs back
 * the camera away, and a pause stops time at once.
 */
using UnityEngine;

public class NormalMoveFSM
{
    /// <summary>
    /// Called after each hit: spaceTime 1 when the target survives, 3 when it dies.
    /// </summary>
    public void AttackEffect(int spaceTime, int times)
    {
        SmoothFollow follow = GetFollow();
        if (follow != null && spaceTime >= times)
        {
            follow.Shake();
        }
    }

    public void ZoomOutCamera()
    {
        SmoothFollow follow = GetFollow();
        if (follow != null)
        {
            follow.ZoomOut(true);
        }
    }

    public void RecoverCamera()
    {
        SmoothFollow follow = GetFollow();
        if (follow != null)
        {
            follow.ZoomOut(false);
        }
    }

    /// <summary>
    /// The pause starts here, before the pause page shows.
    /// </summary>
    public void SetTimeStart()
    {
        GameSceneManager.Instance.GameStop();
    }

    SmoothFollow GetFollow()
    {
        Camera cam = Camera.main;
        return cam != null ? cam.GetComponent<SmoothFollow>() : null;
    }
}
