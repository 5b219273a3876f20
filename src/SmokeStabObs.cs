using UnityEngine;

public class SmokeStabObs : ObstacleBase
{
    protected override bool OnInit()
    {
        // Gives each initialised obstacle a new ML_SmokeStabObs logic, attached and initialised
        // before OnInit returns true.
        mLogic = new ML_SmokeStabObs();
        mLogic.AttachMonster(this);
        mLogic.Init();
        return true;
    }
}
