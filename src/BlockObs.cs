/*
 * After the base pickup handling, resets the stuck state to NoStuck.
 */
using UnityEngine;

public class BlockObs : ObstacleBase
{
    public override void GetItem()
    {
        base.GetItem();

        GameData.Instance.StuckState = (int)KGameStuckCheck.NoStuck;
    }
}
