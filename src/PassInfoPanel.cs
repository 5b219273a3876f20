/*
 * Shows the detail screen for the pass selected in DataCenter.PassData.curGamePass, with its goal
 * rows, high score, rank, earned stars and the current role's score and gold bonuses. GoalItem is
 * the row element that PassInfoPanel clones from a template for each goal. On show, the panel
 * reads pass config and player data and fills every field. Starting a pass first checks energy and
 * then runs StartGame through a delayed, name-based call. If energy is short, a tip offers a jump
 * to the shop instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;

/// <summary>
/// 关卡目标条目.
/// </summary>
public class GoalItem : UIImage
{
    /// <summary>
    /// The star objects.
    /// </summary>
    private GameObject Star1;
    private GameObject Star2;
    private GameObject Star3;
    private Animator charaAni;
    private Animator petAni;
    /// <summary>
    /// The display text.
    /// </summary>
    private Text Dsc;

    /// <summary>
    /// 界面被创建的时候.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        // Star1 to Star3 and Dsc must exist as children of the cloned template, or Find returns
        // null and this throws.
        Star1 = Root.Find("Star1").gameObject;
        Star2 = Root.Find("Star2").gameObject;
        Star3 = Root.Find("Star3").gameObject;
        Dsc = Root.Find("Dsc").GetComponent(typeof(Text)) as Text;
    }

    public void SetInfo(string dsc)
    {
        this.Dsc.text = dsc;
    }
}

/// <summary>
/// 关卡详细信息界面
/// </summary>
public class PassInfoPanel : UIBoxBase
{
    /// <summary>
    /// The current level identifier.
    /// </summary>
    private int curPassID;
    /// <summary>
    /// Role id read on each show, mapped through BindIdWithLevel to find the bonus config row.
    /// </summary>
    private int OnshowRoleID;

    /// <summary>
    /// The goal item.
    /// </summary>
    private UIImage GoalItem;
    /// <summary>
    /// The high score.
    /// </summary>
    private UIText HighScore;

    /// <summary>
    /// The current lv range.
    /// </summary>
    private UIText CurLvRange;

    /// <summary>
    /// The score inc value.
    /// </summary>
    private UIText ScorIncValue;

    /// <summary>
    /// The gold inc value.
    /// </summary>
    private UIText GoldIncValue;

    /// <summary>
    /// The start button.
    /// </summary>
    private UIButton StartBtn;

    /// <summary>
    /// The stars.
    /// </summary>
    private List<GameObject> stars;

    private Transform Finger;

    protected override void OnCreate()
    {
        base.OnCreate();
        stars = new List<GameObject>();

        GetElement<UIButton>("BackBtn").OnBindEventClick(OnBack);

        StartBtn = GetElement<UIButton>("DetailBoard/StartBtn");
        StartBtn.OnBindEventClick(OnStartGame);

        GoalItem = GetElement<UIImage>("DetailBoard/Goals/GoalItem0");

        HighScore = GetElement<UIText>("DetailBoard/HighScore/Text");
        CurLvRange = GetElement<UIText>("DetailBoard/CurLvRange/Text");
        ScorIncValue = GetElement<UIText>("IdleBoard/PowerUp/ScorIncValue");
        GoldIncValue = GetElement<UIText>("IdleBoard/PowerUp/GoldIncValue");

        GetElement<UIButton>("IdleBoard/RoleBtn").OnBindEventClick(OnClickRole);
        GetElement<UIButton>("IdleBoard/PetBtn").OnBindEventClick(OnClickPet);
        //目标图片
        Transform DetailBoard = transform.Find("DetailBoard");

        // Order matters: OnShow activates stars[i] when the pass's star count is above i, so index
        // 0 must be the first star.
        stars.Add(DetailBoard.Find("Star/Star1").gameObject);
        stars.Add(DetailBoard.Find("Star/Star2").gameObject);
        stars.Add(DetailBoard.Find("Star/Star3").gameObject);

        Finger = transform.Find("Finger");
    }

    /// <summary>
    /// Raises the show event.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();

        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans);

        PassDataHandle passDataHandle = DataCenter.Instance.PassData;

        RoleDataHandle roleDataHandle = DataCenter.Instance.RoleDataHandle;

		OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        curPassID = DataCenter.Instance.PassData.curGamePass;
        List<int> showItem = new List<int>();

        // Only the keys of the pass's gameMode map are used, and only to count goal rows.
        foreach (var item in ConfigDataT<PassData>.dataMap[curPassID].gameMode)
        {
            showItem.Add(item.Key);
        }
        // The bound is inclusive, so rows GoalItem0 through GoalItem{Count} are added; with two
        // gameMode entries that is three rows. Only rows 1 and 2 get text, from star2Content and
        // star3Content.
        for (int i = 0, l=showItem.Count; i <= l; ++i)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("GoalItem{0}",i);
            GoalItem goalItem = AddElement<GoalItem>(GoalItem.gameObject, sb.ToString());
            if (i == 1)
            {
                goalItem.SetInfo(ConfigDataT<PassData>.dataMap[curPassID].star2Content);
            } else if (i == 2)
            {
                goalItem.SetInfo(ConfigDataT<PassData>.dataMap[curPassID].star3Content);
            }
        }

        // HighScores and Rank are zero-based arrays, so pass 3 reads index 2, while PassInfo below
        // is keyed by the pass id itself.
        HighScore.SetText(passDataHandle.HighScores[passDataHandle.curGamePass - 1].ToString());

        CurLvRange.SetText(passDataHandle.Rank[passDataHandle.curGamePass-1].ToString());

        for (int i = 0; i < stars.Count; ++i)
        {
            // PassInfo holds the star count for the pass; a value of 2 shows Star1 and Star2 and
            // hides Star3.
            stars[i].SetActive(passDataHandle.PassInfo[passDataHandle.curGamePass] > i);
        }

        int trueID = roleDataHandle.BindIdWithLevel(OnshowRoleID);

        // The int cast truncates any fractional config value toward zero, so 12.7 would display as
        // 12.
        int scorIncValue = (int)ConfigDataT<RoleAttrData>.dataMap[trueID].scoreAdd;
        int goldIncValue = (int)ConfigDataT<RoleAttrData>.dataMap[trueID].goldAdd;

        ScorIncValue.SetText(scorIncValue.ToString());
        GoldIncValue.SetText(goldIncValue.ToString());

    }

    /// <summary>
    /// At most one guide starts. The second-pass guide wins while its group is still 0; otherwise
    /// the fourth-pass guide runs once the third group is done and the fourth is not. Both hide
    /// Finger and pass StartBtn to the guide step.
    /// </summary>
    public void CheckGuide()
    {
        //判断第二关引导
        if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Second] == 0)
        {
            Finger.gameObject.SetActive(false);
            GuideManager.Instance.StartGuide(new GuidStep8StartSecondPass(this.StartBtn));
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Third] != 0
                 && DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Forth] == 0)
        {
            //判断第四关引导
            Finger.gameObject.SetActive(false);
            GuideManager.Instance.StartGuide(new GuidStep16Start4thPass(this.StartBtn));
        }
    }

    /// <summary>
    /// 返回关卡选择界面
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnBack(GameObject go)
    {
        Hide();
        AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans);
        ShowPanel<PassSelectPanel>();
    }

    /// <summary>
    /// Ons the start game.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnStartGame(GameObject go)
    {
        if (EnergyManager.Instance.EneryEnough())
        {
            ShowAnimationPlay(false);
            // WaitMethod looks the method up by name, so renaming StartGame without updating this
            // string silently breaks starting a pass; the 0.3 s delay lets the hide animation play
            // first.
            WaitMethod("StartGame", 0.3f);
        }
        else
        {
            TipData tData =
                        new TipData(EnumDataDef.TipType.Confirm, UILanguage.Engerylacking
                                    , null);
            // The tip is created and then shown explicitly, and its confirm action is redirected
            // to JumpShopPhysic, so confirming opens the energy shop.
            TipPanel tPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tData);
            tPanel.OnTipConfirm = tPanel.JumpShopPhysic;
            tPanel.Show();
        }

    }

    private void StartGame()
    {
        AudioManager.Instance.StopAudio("UI_main");
        EnergyManager.Instance.EneryPassInfoAction();

    }

    private void OnGameInsideQuitConfirm(GameObject go)
    {
        EnergyManager.Instance.EnergyPackageShow();
    }
    /// <summary>
    /// Refreshs the user interface.
    /// </summary>
    private void refreshUI()
    {

    }

    /// <summary>
    /// Ons the click pet.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnClickPet(GameObject go)
    {
        Hide();
        ShowPanel<PetPanel>(null, this);
    }

    /// <summary>
    /// Ons the click role.
    /// </summary>
    /// <param name="go">Go.</param>
    private void OnClickRole(GameObject go)
    {
        Hide();
        ShowPanel<CharacterPanel>(null, this);
    }

    protected override void OnHide()
    {
        base.OnHide();

    }
}
