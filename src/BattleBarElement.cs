/*
 * Shows a kill counter on a battle bar. OnCreate looks up the score text, flag and info children,
 * and ShowInfo stores the target and hides the flag. UpdateShowInfo reads the kill count from
 * GameData and rewrites the orange score text unless the count is still zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleBarElement : UIImage
{
    // 当前游戏模式 
    Transform GameInfoOne;
    Text GameText;
    UIImageDot GameFlag;
    Transform GameTextInfo;
    bool GameHookFlag = false;
    int targetMaxScore = 0;//游戏模式最大升分数

    int shownScore = 0;
    int score = 0;

    protected override void OnCreate()
    {
        base.OnCreate();
        GameTextInfo = transform.Find("ScoreTxt");
        GameText = GameTextInfo.GetComponent<Text>();
        GameFlag = GetElement<UIImageDot>("Flag");
        GameInfoOne = transform.Find("GameInfo1");
    }
    public void ShowInfo(int LevelMode, int MaxScore = 0)
    {
        targetMaxScore = MaxScore;
        GameFlag.gameObject.SetActive(false);
        TextInfoRefresh();
    }
    public void UpdateShowInfo()
    {
        score = GameData.Instance.BattleSpaceKillMasterNum;// 查询得分
        // Skips the redraw only while the count stays at zero; any other value is written again,
        // even if it has not changed.
        if (score == shownScore && score == 0)
        {
            return;
        }
        shownScore = score;
        TextInfoRefresh();
    }
    private void TextInfoRefresh()
    {
        GameText.text = "<color=orange>" + shownScore + "</color>";
    }
}
