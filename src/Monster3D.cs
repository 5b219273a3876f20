/*
 * Sets up a pooled 3D enemy. OnInit destroys any previous logic, loads MonsterData by id, and
 * attaches the 3D logic chosen by the serialized mLogicType, returning false for an unsupported
 * type. OnDead adds a pass-scaled kill score and shows it at the enemy.
 */
using UnityEngine;

//敌人

public class Monster3D : ObstacleBase
{
    /// <summary>
    /// Set in the inspector; selects which 3D logic class OnInit creates.
    /// </summary>
    [SerializeField]
    protected EMONSTER3D_LOGIC mLogicType;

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
            case EMONSTER3D_LOGIC.Noob:
            {
                mLogic = new ML_3DNoob();
                // Attached before Init because the logic's init reads monster data through
                // mAttachObstacle.
                AttachMonsterLogic(mLogic);
                mLogic.Init();
            }
                break;
            case EMONSTER3D_LOGIC.TriggerMove:
            {
                mLogic = new ML_3DTriggerMove();
                AttachMonsterLogic(mLogic);
                mLogic.Init();
            }
                break;
            case EMONSTER3D_LOGIC.Move:
            {
                mLogic = new ML_3DMove();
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
