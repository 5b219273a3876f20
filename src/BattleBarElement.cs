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

    int xcurScore = 0;
    int xScore = 0;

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
        xScore = GameData.Instance.BattleSpaceKillMasterNum;// 查询得分
        if (xScore == xcurScore && xScore == 0)
        {
            return;
        }
        xcurScore = xScore;
        TextInfoRefresh();
    }
    private void TextInfoRefresh()
    {
        GameText.text = "<color=orange>" + xcurScore + "</color>";
    }
}
