/*
 * Shows progress toward a level-mode goal on the game bar. ShowInfo takes the mode ID and target,
 * reads the number-visibility flag, the counted object ID and the mode label from the GameModeData
 * config, and hides the completion flag. UpdateShowInfo then asks Mode_handle for the current
 * count from GameData and redraws. When numbers are shown and the count first reaches the target,
 * TextInfoRefresh reports the goal to GameData once and shows the flag. ShowInfo must run before
 * UpdateShowInfo, because the mode and object ID start at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameBarElement : UIImage
{
    #region 游戏模式
    // 当前游戏模式 
    Transform GameTextInfo;
    Text GameText;
    UIImageDot GameFlag;
    Transform GameInfoOne;
    Text GameInfoText;
    /// <summary>
    /// Set once the goal has been reported and never reset here, so one element reports its goal at
    /// most once, even if ShowInfo is called again.
    /// </summary>
    bool GameHookFlag = false;
    bool numShowFlag = false; // 是否显示数字
    int curLevelModel = 0;//游戏模式 ID
    int targetMaxScore = 0;//游戏模式最大升分数
    int BarGoalContext = 0;//游戏模式目标对象类型集合

    int score = 0;
    int shownScore = 0;

    protected override void OnCreate()
    {
        base.OnCreate();
        ModelSizeInit();
        GameTextInfo = transform.Find("ScoreTxt");
        GameText = GameTextInfo.GetComponent<Text>();
        GameFlag = GetElement<UIImageDot>("Flag");
        GameInfoOne = transform.Find("GameInfo1");
        GameInfoText = transform.Find("GameInfo1").GetComponent<Text>();
    }
    public void ShowInfo(int LevelMode, int MaxScore = 0)
    {
        curLevelModel = LevelMode;
        targetMaxScore = MaxScore;

        numShowFlag = ConfigDataT<GameModeData>.dataMap[curLevelModel].numShow == 1;
        BarGoalContext = ConfigDataT<GameModeData>.dataMap[curLevelModel].propId;
        GameInfoText.text = ConfigDataT<GameModeData>.dataMap[curLevelModel].gameMode;
        // Modes whose numShow is not 1 hide the score text, and TextInfoRefresh then writes
        // nothing, so the goal is never reported from this element.
        GameTextInfo.gameObject.SetActive(numShowFlag);

        GameFlag.ShowAndHide(false);
        
        TextInfoRefresh();
    }
    public void UpdateShowInfo()
    {
        // The mode ID is passed as the goal ID, and the object ID from the config is passed as the
        // content ID.
        score = Mode_handle(curLevelModel, BarGoalContext);// 查询得分
        if (score == shownScore && score == 0)
        {
            return;
        }
        shownScore = score;
        TextInfoRefresh();
    }
    /// <summary>
    /// With a content ID of 0 the result is 1 or 0 from GoalReachCheck. Otherwise the mode picks a
    /// GameData counter, and per-object counts come from GainPropCtn. The result is 0 when the
    /// object has no entry or the mode matches no branch.
    /// </summary>
    public int Mode_handle(int goalId, int contentId)
    {
        if (contentId == 0) // 得分对象为空
        {
            return  GameData.Instance.GoalReachCheck(goalId)? 1 : 0;
        }
        else
        {
            if (goalId == 1003)  // 分数模式
            {
                if (GameData.Instance.GainPropCtn.ContainsKey(contentId))
                {
                    return GameData.Instance.GainPropCtn[contentId];
                }
            }
            else if (goalId == 1002)// 收集道具
            {
                if (GameData.Instance.GainPropCtn.ContainsKey(contentId))
                {
                    return GameData.Instance.GainPropCtn[contentId];
                }
            }
            else if (goalId == (int)EnumDataDef.GameInMode.ModeDestroyOb)// 毁灭障碍
            {
                return GameData.Instance.KillObstacle;
            }
            else if (goalId == (int)EnumDataDef.GameInMode.ModeKillMaster)// 毁灭怪兽
            {
                return GameData.Instance.KillMasterNum;
            }
            else if (goalId == (int)EnumDataDef.GameInMode.ModeKillBoss)// BOSS 伤害
            {
                return GameData.Instance.KillBossNum;
            }
            else if (goalId == (int)EnumDataDef.GameInMode.ModeGameInfoScore)// 分数
            {
                return GameData.Instance.CurScore;
            }
            else if (goalId == 1013)// 连击
            {
                if (GameData.Instance.GainPropCtn.ContainsKey(contentId))
                {
                    return GameData.Instance.GainPropCtn[contentId];
                }
            }
            else if (goalId == 1014)// 获得提蛋
            {
                return GameData.Instance.BalloonNum;
            }
            else if (goalId == 1015)// 收集道具（非提蛋）
            {
                if (GameData.Instance.GainPropCtn.ContainsKey(contentId))
                {
                    return GameData.Instance.GainPropCtn[contentId];
                }
            }
        }
        return 0;
    }
    private void TextInfoRefresh()
    {
        if (numShowFlag)
        {
            GameText.text = "<color=orange>" + shownScore + "/" + "</color>" + "<color=yellow>" + targetMaxScore + "</color>";
            // Example: with a target of 5 and counts of 4 then 5, ReachGoal is called at 5 only.
            // With the default target of 0, this fires during ShowInfo's own refresh.
            if (shownScore >= targetMaxScore && !GameHookFlag)
            {
                GameHookFlag = true;//只判定一次
                GameData.Instance.ReachGoal(curLevelModel); // 路计获得对象
                GameFlag.ShowAndHide(GameHookFlag);
            }
        }
    }
    #endregion 游戏模式

    #region 关卡设置信息
    /// <summary>
    /// 关卡信息同步
    /// </summary>
    public static void ModelSizeInit()
    {
    }
    #endregion
}
