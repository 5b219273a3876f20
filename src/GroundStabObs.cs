/*
 * Binds a new ML_GroundStabObs logic on each Init and reports success, so mIsInit becomes true.
 */
using UnityEngine;

public class GroundStabObs : ObstacleBase
{
    protected override bool OnInit()
    {
        mLogic = new ML_GroundStabObs();
        mLogic.AttachMonster(this);
        mLogic.Init();
        return true;
    }
}
