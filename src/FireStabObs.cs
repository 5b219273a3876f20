/*
 * Creates and initialises an ML_FireInHole logic bound to this obstacle, and returning true marks
 * it initialised.
 */
using UnityEngine;

public class FireStabObs : ObstacleBase
{
    protected override bool OnInit()
    {
        mLogic = new ML_FireInHole();
        mLogic.AttachMonster(this);
        mLogic.Init();
        return true;
    }
}
