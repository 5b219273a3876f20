/*
 * Runs the base pickup handling, then returns the stuck state to NoStuck.
 */
using UnityEngine;

public class IceObs : ObstacleBase
{
    public override void GetItem()
    {
        base.GetItem();
        GameData.Instance.StuckState = (int)KGameStuckCheck.NoStuck;
    }
}
