/*
 * Sets up a pooled 2D enemy. OnInit destroys any previous logic, loads MonsterData by id, and
 * attaches the logic chosen by the serialized mLogicType, returning false for an unsupported type.
 * OnDead adds a kill score and shows it floating at the enemy.
 */
using UnityEngine;

//敌人

public class Monster2D : ObstacleBase
{
    /// <summary>
    /// Set in the inspector; selects which logic class OnInit creates.
    /// </summary>
    [SerializeField]
    protected EMONSTER2D_LOGIC mLogicType;

    public EMONSTER2D_LOGIC pLogicType
    {
        get { return mLogicType; }
    }

    protected override bool OnInit()
    {
        if (mLogic != null)
        {
            mLogic.Destroy();
        }

        mLogic = null;
        mMonsterData = ConfigDataT<MonsterData>.dataMap[id];

        switch (mLogicType)
        {
            case EMONSTER2D_LOGIC.Noob:
            {
                mLogic = new ML_Noob();
                // Attached before Init because the logic's init reads the monster data and
                // renderer through mAttachObstacle.
                AttachMonsterLogic(mLogic);
                mLogic.Init();
            }
                break;
            case EMONSTER2D_LOGIC.Move:
            {
                mLogic = new ML_Move();
                AttachMonsterLogic(mLogic);
                mLogic.Init();
            }
                break;
            case EMONSTER2D_LOGIC.TriggerMove:
            {
                mLogic = new ML_TriggerMove();
                AttachMonsterLogic(mLogic);
                mLogic.Init();
            }
                break;
            default:
                return false;
        }

        return true;
    }

    protected override void OnDead()
    {

        // Add Score
        int pass;
        // Endless mode counts as pass 30.
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
        {
            pass = 30;
        }
        else
        {
            pass = DataCenter.Instance.PassData.curGamePass;
        }
        // For example, killScore 100 gives 400 in endless mode and 150 on pass 5.
        int score = mMonsterData.killScore + 10 * pass;
        GameData.Instance.AddScore(score);

        MiscUIAnimation.UpdateScoreShow(transform, score, "Prefabs/Base/UpScore");
    }
}
