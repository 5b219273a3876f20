/*
 * Runs a tap-to-clear tile puzzle. A grid of unit cells is cloned from a template, and a tap
 * flood-fills the touching cells of the tapped type; if there are two or more, they are removed
 * with staggered tweens. The last removal's completion applies gravity, then either column
 * compaction or refill depending on UnitMode, then looks for a remaining group. When no group is
 * left, the leftover cells are cleared and GameOverCheck scores the level. Won levels advance to
 * higher targets with pass rewards, and a lost level can be replayed through payment id 51.
 * RemoveList, SurplusList and nowtype are scratch state shared by the click, hint and end checks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UGUI;
using System.Collections;
using System.Collections.Generic;

public class UnusePanel : UIBoxBase 
{
    /// <summary>
    /// Grid indexed [r, l], where r is the column counted along x and l is the slot counted upward
    /// from the bottom. Cells are swapped in place rather than recreated, and a unit type of -1
    /// marks an empty slot.
    /// </summary>
    private unit[,] UnitsList;
    /// <summary>
    /// Working set for the current flood fill. UnitRemoveCheck also uses it as its visited set, so
    /// it must be cleared before each new search.
    /// </summary>
    private List<unit> RemoveList; 
    /// <summary>
    /// Cells passed by UnitSurplusCheck without a same-type neighbour. When no group remains, it
    /// holds every non-empty cell left on the board.
    /// </summary>
    private List<unit> SurplusList;

    /// <summary>
    /// Column and slot counts, fixed in SetInitialization from the size of the Units rect.
    /// </summary>
    private int row;
    private int line;

    private GameObject unitTemplate;
    private Transform Units;

    private Transform Tips;
    private Vector3 RecordVector3;
    private UITweenScale ComboUIScale;

    private GameObject Explain;
    private UITweenScale ExplainUIScale;

    private Text ScoreText;
    private Text ComboText;
    private Text TargetText;
    private Text LevelText;
    private Text TipsText;
    private Text MaxScoreText;
    private Image RewardImage;

    /// <summary>
    /// Type being flood-filled; UnitRemoveCheck compares each neighbour against it.
    /// </summary>
    private int nowtype;
    private int TypeCount = 5;

    /// <summary>
    /// Cell edge in UI units; every cell position is a multiple of it offset by half a cell.
    /// </summary>
    private int unitrect = 62;
    /// <summary>
    /// Gates the idle hint timer in FixedUpdate; it is set true in OnShow and false in OnHide.
    /// </summary>
    private bool isOperation;

    /// <summary>
    /// Fixed-step counter for the hint, reset on each valid tap.
    /// </summary>
    private int time;

    /// <summary>
    /// CurScore is the number currently displayed during the count-up; TargetScore is the real
    /// score.
    /// </summary>
    private int CurScore;
    private int TargetScore;
    private int CurPass;
    private int WinScore;
    private bool isFinish;
    private bool PassOver;
    /// <summary>
    /// Score restored by Reborn; it is captured when a level is won.
    /// </summary>
    private int RebornScore;

    private bool MoveMode = true;
    /// <summary>
    /// When true, nothing is refilled and emptied columns are closed up to the left. When false,
    /// empty top slots are refilled with random types.
    /// </summary>
    private bool UnitMode = true;

    /// <summary>
    /// Base tween duration in seconds, reused for cell moves, the removal shrink and score-fly
    /// timing.
    /// </summary>
    private float spacetime = 0.3f;

    protected override void OnCreate ()
    {
        base.OnCreate();
        // ButtonClick dispatches on the clicked GameObject's name, so each bound object is told
        // apart only by its name.
        GetElement<UIButton>("BackBtn").OnBindEventClick(ButtonClick);
		GetElement<UIButton>("Resetting").OnBindEventClick(ButtonClick);
		GetElement<UIButton>("Switch").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("Explain").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ExplainTips/ExplainClose").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("Tips/Reborn").OnBindEventClick(ButtonClick);

        ScoreText = transform.FindChild("RecordBoard/Score/Text").GetComponent<Text>();
        TargetText = transform.FindChild("RecordBoard/Target/Text").GetComponent<Text>();
        LevelText = transform.FindChild("RecordBoard/Level/Text").GetComponent<Text>();
        ComboText = transform.FindChild("RecordBoard/Combo/Text").GetComponent<Text>();
        MaxScoreText  = transform.FindChild("RecordBoard/MaxScore/Text").GetComponent<Text>();
        ComboUIScale = ComboText.GetComponent<UITweenScale>();

        RewardImage = transform.FindChild("Reward/Slider/Image").GetComponent<Image>();

        unitTemplate = transform.FindChild("Frame/unit").gameObject;
        GetElement<UIButton>("Frame/unit").OnBindEventDown(ButtonClick);
        Units = transform.FindChild("Frame/Units");

        MiscUIAnimation.EffectStaticPlay(Units, "Prefabs/Effects/40010", new Vector3(360, 360, 360), null);
        Tips = transform.FindChild("Tips");
        Tips.gameObject.SetActive(false);
        // World position of the record board, used as the destination of the flying score numbers.
        RecordVector3 = transform.FindChild("RecordBoard").position;

        TipsText = Tips.FindChild("Text").GetComponent<Text>();

        Explain = transform.FindChild("ExplainTips").gameObject;
        ExplainUIScale = Explain.GetComponent<UITweenScale>();
        Explain.SetActive(false);

        SetInitialization();
    }

	private void SetInitialization()
    {
        unitTemplate.GetComponent<RectTransform>().sizeDelta = new Vector2(unitrect,unitrect);
        // Grid size is the number of whole cells that fit. For example, a 500-wide rect gives
        // floor(500 / 62) = 8 columns.
        row = Mathf.FloorToInt(Units.GetComponent<RectTransform>().rect.width / unitrect);
        line = Mathf.FloorToInt(Units.GetComponent<RectTransform>().rect.height / unitrect);
        UnitsList = new unit[row,line];

        RemoveList = new List<unit>();
        SurplusList = new List<unit>();

        nowtype = -1;
        isOperation = false;
        
        RebornScore = 0;

        CurScore = TargetScore = 0;
        SetScoreText(0);

        ComboTip(0);
        CurPass = 1;
        WinScore = 2000;
        SetPassLevel();

        isFinish = false;
        PassOver = false;

        RewardImage.fillAmount = 0;

        for (int r = 0; r < row; r++)
        {
            for (int l = 0; l < line; l++)
            {
                GameObject singleunit = Instantiate(unitTemplate, Vector3.zero, Quaternion.identity);
                singleunit.transform.SetParent(Units, false);
                // Clones are named "unit" so that ButtonClick routes their taps to the cell
                // branch.
                singleunit.name = "unit";
                unit newUnit = singleunit.GetComponent<unit>();
                newUnit.SetUnitRowAndLine(r, l);
                newUnit.SetUnitType(Random.Range(0, TypeCount));
                UnitsList[r, l] = newUnit;
                // Centre of cell (r, l); for example, (2, 0) sits at (155, 31).
                newUnit.GetComponent<RectTransform>().anchoredPosition = new Vector2((r + 0.5f) * unitrect, (l + 0.5f) * unitrect);
                singleunit.GetComponent<UIButton>().OnBindEventDown(ButtonClick);
            }
        }
        // The template is hidden only after cloning, so the clones are created active while the
        // template stays out of the grid.
        unitTemplate.SetActive(false);
    }

    protected override void OnShow ()
	{
        base.OnShow ();

        isOperation = true;

        // Paired with the unsubscribe in OnHide, so the payment callback is attached only between
        // show and hide.
        SDKHandler.Instance.OnGoodPaySucess += OnBuyGoodsSuceess;
        MaxScoreText.text = DataCenter.Instance.PlayerData.CurMiniGameScore.ToString();
	}

    protected override void OnHide()
    {
        base.OnHide();

        isOperation = false;
        SDKHandler.Instance.OnGoodPaySucess -= OnBuyGoodsSuceess;
        // Closing the panel also brings back RushModPanel and resumes the game through
        // GameSceneManager.
        this.HidePanel<CommonPanel>();
        this.ShowPanel<RushModPanel>();
        GameSceneManager.Instance.GameContinue();
    }

    void ButtonClick(GameObject go)
    {
        string name = go.name;
        if (name.Equals("BackBtn"))
        {
            ShowAnimationPlay(true);
            // Hide is requested 0.3 s after the closing animation starts.
            WaitMethod("Hide", 0.3f);
        }
        else if (name.Equals("unit"))
        {
            unit clickedUnit = go.GetComponent<unit>();

            // Empty cells (type -1) and cells already in the current removal set ignore the tap. A
            // valid tap also restarts the hint timer.
            if (clickedUnit.GetUnitType() != -1 && !RemoveList.Contains(clickedUnit))
            {
                time = 0;
                UnitClick(clickedUnit.GetUnitRow(), clickedUnit.GetUnitLine());
            }
        }
        else if (name.Equals("Resetting"))
        {
            TipData data = new TipData(EnumDataDef.TipType.GameInsideBackQuit, "是否重新开始游戏");
            TipPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(data);
            // The restart runs only if the tip is confirmed, through UnitResetting.
            panel.OnTipConfirm = UnitResetting;
            panel.Show();
        }
        else if (name.Equals("Switch"))
        {
            // Flips between compaction and refill; the new mode is read at the next UnitDropOut
            // and UnitNearMove.
            if (UnitMode)
            {
                UnitMode = false;
            }
            else
            {
                UnitMode = true;
            }
        }
        else if (name.Equals("Explain"))
        {
            if (!Explain.activeSelf)
            {
                // The rules overlay will not open while the end-of-level tip is showing.
                if (Tips.gameObject.active)
                {
                    return;
                }
                AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans);
                Explain.SetActive(true);
                ExplainUIScale.ResetToBeginning();
                ExplainUIScale.PlayForward();
            }
            else
            {
                AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans);
                Explain.SetActive(false);
            }  
        }
        else if (name.Equals("ExplainClose"))
        {
            AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans);
            Explain.SetActive(false);
        }
        else if (name.Equals("Reborn"))
        {
            AudioManager.Instance.PlayAudio("jump", DataCenter.Instance.PlayerData.UICameraTrans);
            // Payment id 51 matches the id checked in OnBuyGoodsSuceess, which calls Reborn on
            // success.
            SDKHandler.Instance.Pay(51);
        }
    }

    void FixedUpdate()
    {
        if (!isOperation)
        {
            return;
        }
        time++;
        // After more than 300 fixed steps without a valid tap, UnitSurplus pulses one removable
        // group as a hint and the count starts again.
        if (time>300)
        {
            UnitSurplus();
            time = 0;
        }
    }

    void UnitResetting(GameObject go)
    {
        CurScore = TargetScore = 0;
        SetScoreText(0);
        CurPass = 1;
        WinScore = 2000;
        SetPassLevel();
        RebornScore = 0;
        // Drops any pending GameOverCheck or NextLevel from the previous run so they cannot fire
        // on the fresh board.
        CancelInvoke();

        LevelResetting();
    }

    void LevelResetting()
    {
        nowtype = -1;
        time = 0;
        isFinish = false;
        // Clearing PassOver lets GameOverCheck run again for the new level.
        PassOver = false;
        Tips.gameObject.SetActive(false);
        ComboTip(0);

        for (int r = 0; r < row; r++)
        {
            for (int l = 0; l < line; l++)
            {
                UnitsList[r, l].SetUnitType(Random.Range(0, TypeCount));
                UnitsList[r, l].GetComponent<RectTransform>().anchoredPosition = new Vector2((r + 0.5f) * unitrect, (l + 0.5f) * unitrect);
                UnitsList[r, l].gameObject.SetActive(true);
                RemoveList.Clear();
                SurplusList.Clear();
                // Each cell is placed line slots above its target and tweened down after a delay
                // of (r + l) * 0.05 s, so cells fall in a diagonal wave. For example, (3, 2)
                // starts 0.25 s after (0, 0).
                UnitsList[r, l].GetComponent<RectTransform>().anchoredPosition = new Vector2((r + 0.5f) * unitrect, (l + line + 0.5f) * unitrect);
                UnitMoveY(UnitsList[r, l], l, (r + l) * 0.05f);
            }
        }
    }

    void UnitClick(int r, int l)
    {
        nowtype = UnitsList[r, l].GetUnitType();
        RemoveList.Clear();
        RemoveList.Add(UnitsList[r, l]);
        // The tapped cell seeds RemoveList, so the flood fill never adds it a second time.
        UnitRemoveCheck(UnitsList[r, l]);

        // A lone cell is not removable; only groups of two or more are cleared.
        if (RemoveList.Count > 1)
        {
            // Removed cells have their press animation turned off and their scale restored, so the
            // shrink tween starts from full size.
            UnitsList[r, l].GetComponent<UIButton>().NeedAnimate = false;
            UnitsList[r,l].GetComponent<RectTransform>().localScale = Vector3.one;
            UnitRemove();
        }
        else
        {
            AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans);
            UnitsList[r, l].GetComponent<UIButton>().NeedAnimate = true;
        }
    }

    /// <summary>
    /// Depth-first flood fill over the four orthogonal neighbours: each neighbour of type nowtype
    /// not yet in RemoveList is added and then searched from. Empty cells never match, because both
    /// callers take nowtype from a non-empty cell. Recursion depth is bounded by the group size.
    /// </summary>
    void UnitRemoveCheck(unit mainunit)
    {
        unit temp;
        if (mainunit.GetUnitLine() - 1 >= 0)
        {
             temp = UnitsList[mainunit.GetUnitRow(), mainunit.GetUnitLine() - 1];

            if (temp.GetUnitType() == nowtype && !RemoveList.Contains(temp))
            {
                RemoveList.Add(temp);
                UnitRemoveCheck(temp);
            }
        }

        if (mainunit.GetUnitLine() + 1 < line)
        {
            temp = UnitsList[mainunit.GetUnitRow(), mainunit.GetUnitLine() + 1];

            if (temp.GetUnitType() == nowtype && !RemoveList.Contains(temp))
            {
                RemoveList.Add(temp);
                UnitRemoveCheck(temp);
            }
        }

        if (mainunit.GetUnitRow() - 1 >= 0)
        {
            temp = UnitsList[mainunit.GetUnitRow() - 1, mainunit.GetUnitLine()];
            if (temp.GetUnitType() == nowtype && !RemoveList.Contains(temp))
            {
                RemoveList.Add(temp);
                UnitRemoveCheck(temp);
            }
        }

        if (mainunit.GetUnitRow() + 1 < row)
        {
            temp = UnitsList[mainunit.GetUnitRow() + 1, mainunit.GetUnitLine()];
            if (temp.GetUnitType() == nowtype && !RemoveList.Contains(temp))
            {
                RemoveList.Add(temp);
                UnitRemoveCheck(temp);
            }
        }
    }

    /// <summary>
    /// Scans columns from left to right for the first non-empty cell with a same-type orthogonal
    /// neighbour. If one is found, its group is flood-filled into RemoveList and the method returns
    /// true. Cells passed before that point go into SurplusList, so on a false result SurplusList
    /// holds every remaining non-empty cell. Both lists and nowtype are overwritten on each call.
    /// </summary>
    bool UnitSurplusCheck()
    {
        RemoveList.Clear();
        SurplusList.Clear();

        unit checkunit = null;
        for (int r = 0; r < row; r++)
        {
            for (int l = 0; l < line; l++)
            {
                if (UnitsList[r, l].GetUnitType() == -1)
                {
                    continue;
                }

                if (l - 1 >= 0 && UnitsList[r, l - 1].GetUnitType()== UnitsList[r, l].GetUnitType())
                {
                    checkunit = UnitsList[r, l];
                    // break leaves only the inner loop; the check after that loop ends the outer
                    // one.
                    break;
                }

                if (r + 1 < row && UnitsList[r + 1, l].GetUnitType() == UnitsList[r, l].GetUnitType())
                {
                    checkunit = UnitsList[r, l];
                    break;
                }

                if (l + 1 < line && UnitsList[r, l + 1].GetUnitType() == UnitsList[r, l].GetUnitType())
                {
                    checkunit = UnitsList[r, l];
                    break;
                }

                if (r - 1 >= 0 && UnitsList[r - 1, l].GetUnitType() == UnitsList[r, l].GetUnitType())
                {
                    checkunit = UnitsList[r, l];
                    break;
                }
                
                SurplusList.Add(UnitsList[r, l]);
            }
            
            if (checkunit != null)
            {
                break;
            }
        }

        if (checkunit != null)
        {
            nowtype = checkunit.GetUnitType();
            RemoveList.Add(checkunit);
            UnitRemoveCheck(checkunit);
            return true;
        }
        else
        {
            return false;
        }
    }
    
    void UnitSurplus()
    {
        if (UnitSurplusCheck())
        {
            for (int i = 0; i < RemoveList.Count; i++)
            {
                // A yoyo with 4 loops shrinks the cell to 0.9 and back twice, lasting 4 *
                // spacetime = 1.2 s. The group is only highlighted, not removed.
                RemoveList[i].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), spacetime).SetLoops(4, LoopType.Yoyo);
            }
            // Clearing stops the highlighted cells from being rejected by the RemoveList check in
            // ButtonClick.
            RemoveList.Clear();
        }
    }

    void UnitRemove()
    {
        for (int i = 0; i < RemoveList.Count; i++ )
        {
            // Marking the cells empty at once lets gravity and later checks treat them as gone
            // while their tweens still play.
            RemoveList[i].SetUnitType(-1);
            // Delays grow by 0.05 s per index and all durations are equal, so the last cell
            // finishes last; only its completion starts UnitDropOut.
            RemoveAnimation(RemoveList[i], i == RemoveList.Count - 1, i);
        }
    }

    void UnitDropOut()
    {
        unit temp;
        int cascadeMove = line;
        int cascadeDrop = line;
        
        for (int r = 0; r < row; r++)
        {
            cascadeMove = line;
            cascadeDrop = line;
            // Scans each column from the bottom. An empty slot is swapped with the nearest
            // non-empty cell above it, which moves the empty cell upward where this same loop
            // meets it again.
            for (int l = 0; l < line; l++)
            {
                if (UnitsList[r, l].GetUnitType() == -1)
                {
                    bool upCheck = false;
                    for (int check = 1; check < line - l; check++)
                    {
                        if (UnitsList[r, l + check].GetUnitType() != -1)
                        {
                            temp = UnitsList[r, l];
                            UnitsList[r, l] = UnitsList[r, l + check];
                            UnitsList[r, l + check] = temp;
                            UnitsList[r, l].SetUnitRowAndLine(r, l);
                            UnitsList[r, l + check].SetUnitRowAndLine(r, l + check);
                            if (cascadeMove > l)
                            {
                                cascadeMove = l;
                            }
                            // The emptied cell is parked at its new slot's position while the
                            // moved cell tweens down to slot l.
                            UnitsList[r, l + check].GetComponent<RectTransform>().anchoredPosition = new Vector2((r + 0.5f) * unitrect, (l + check + 0.5f) * unitrect);
                            UnitMoveY(UnitsList[r, l], l);
                            upCheck = true;
                            break;
                        }
                    }

                    // In refill mode (UnitMode false), a slot with no filled cell above it gets a
                    // new random type.
                    if (!upCheck && !UnitMode)
                    {
                        UnitsList[r, l].SetUnitType(Random.Range(0, TypeCount));
                        UnitsList[r, l].gameObject.SetActive(true);
                        UnitsList[r, l].SetUnitRowAndLine(r, l);
                        if (cascadeDrop > l)
                        {
                            cascadeDrop = l;
                        }
                        UnitsList[r, l].GetComponent<RectTransform>().anchoredPosition = new Vector2((r + 0.5f) * unitrect, (l - cascadeDrop + line + 0.5f) * unitrect);
                        UnitMoveY(UnitsList[r, l], l);
                    }
                }
            }
        }
        // Runs as soon as gravity has been applied to the grid, while the move tweens are still
        // playing.
        UnitNearMove();
    }

    void UnitNearMove()
    {
        if (UnitMode)
        {
            unit temp;
            for (int r = 0; r < row; r++)
            {
                // After gravity, an empty bottom slot means the whole column is empty. The first
                // column to its right with a filled bottom slot has its stack moved left into this
                // column.
                if (UnitsList[r, 0].GetUnitType() == -1)
                {
                    for (int nearcheck = 1; nearcheck < row - r; nearcheck++)
                    {
                        if (UnitsList[r + nearcheck, 0].GetUnitType() != -1)
                        {
                            for (int l = 0; l < line; l++)
                            {
                                if (UnitsList[r + nearcheck, l].GetUnitType() == -1)
                                {
                                    // The stack ends at its first empty slot, since gravity left
                                    // no gaps below it.
                                    break;
                                }
                                temp = UnitsList[r, l];
                                UnitsList[r, l] = UnitsList[r + nearcheck, l];
                                UnitsList[r + nearcheck, l] = temp;
                                UnitsList[r, l].SetUnitRowAndLine(r, l);
                                UnitsList[r + nearcheck, l].SetUnitRowAndLine(r + nearcheck, l);
                                // The vacated slot is marked empty and parked at its column's
                                // position; only the moved cells are tweened.
                                UnitsList[r + nearcheck, l].SetUnitType(-1);
                                UnitMoveX(UnitsList[r, l], r);
                                UnitsList[r + nearcheck, l].GetComponent<RectTransform>().anchoredPosition = new Vector2((r + nearcheck + 0.5f) * unitrect, (l + 0.5f) * unitrect);
                            }
                            break;
                        }
                    }
                }
            }
        }
        

        // When no group of two or more remains, every leftover cell shrinks away and the level is
        // settled; otherwise play simply continues.
        if (!UnitSurplusCheck())
        {
            for (int i = 0; i < SurplusList.Count; i++)
            {
                // islast is false and isget is false, so the leftovers give no score and start no
                // further drop-out.
                RemoveAnimation(SurplusList[i], false, i, false);
            }
            //最后一组的得分特效在消除后 spacetime * 2 飞到，结算等它们加完
            Invoke("GameOverCheck",SurplusList.Count * 0.05f + spacetime * 3);
        }

        // Clears the group found by the check so it does not block taps on those cells.
        RemoveList.Clear();
    }

    void GameOverCheck()
    {
        // PassOver makes settlement run once per level; LevelResetting clears it.
        if (PassOver)
            return;
        PassOver = true;
        int addscore = 0;
        if (SurplusList.Count < 10)
        {
            // The bonus for fewer than 10 leftovers is 2000 - 20 * n * n. For example, 0 left
            // gives 2000, 3 give 1820 and 9 give 380.
            addscore = -20 * SurplusList.Count * SurplusList.Count + 2000;
            AddScore(addscore);
        }

        PlayerData data = DataCenter.Instance.PlayerData;
        // The best score is compared with TargetScore, which already includes the bonus because
        // AddScore raises it immediately.
        if (TargetScore > data.CurMiniGameScore)
        {
            DataCenter.Instance.PlayerData.CurMiniGameScore = TargetScore;
            DataCenter.Instance.PlayerData = data;
            MaxScoreText.text = data.CurMiniGameScore.ToString();
        }

        if (Explain.activeSelf)
        {
            Explain.SetActive(false);
        }
        
        Tips.gameObject.SetActive(true);
        Tips.GetComponent<UITweenScale>().ResetToBeginning();
        Tips.GetComponent<UITweenScale>().PlayForward();
        AudioManager.Instance.PlayAudio("jump", DataCenter.Instance.PlayerData.UICameraTrans);
        // A win needs TargetScore to reach WinScore. On a loss, the tip says the game is over and
        // its second child is shown instead of hidden.
        if (TargetScore >= WinScore)
        {
            TipsText.text = "剩余  <color=#ff0000>"+ SurplusList.Count + "</color>  个方块\n奖励  <color=#ff0000>" + addscore + "</color>  分";
            Tips.GetChild(1).gameObject.SetActive(false);
            GetReward(CurPass);
            // RebornScore records the score at this win, so a later Reborn restores it.
            RebornScore = TargetScore;
            // The reward bar fills 5% per cleared pass and reaches full at pass 20.
            RewardImage.fillAmount = CurPass * 0.05f;
            // Invoke takes seconds, so the next level starts 3 s after the win tip appears.
            Invoke("NextLevel", 3);
        }
        else
        {
            TipsText.text = "游戏结束\n";
            Tips.GetChild(1).gameObject.SetActive(true);
        }
    }

    void Reborn()
    {
        TargetScore = RebornScore;
        // AddScore(0) sets CurScore to the restored TargetScore, so the score text jumps straight
        // to it without a count-up.
        AddScore(0);
        Tips.gameObject.SetActive(false);
        // CurPass is unchanged, so the same level is replayed on a new board.
        SetPassLevel();

        LevelResetting();
    }
    
    /// <summary>
    /// Reacts only to the purchase id sent by the Reborn button.
    /// </summary>
    void OnBuyGoodsSuceess(int id)
    {
        if (id != 51)
            return;

        Reborn();
    }

    /// <summary>
    /// Raises the pass, which raises WinScore, and deals a new board while the score carries over.
    /// </summary>
    void NextLevel()
    {
        Tips.gameObject.SetActive(false);
        CurPass ++;
        SetPassLevel();
        
        LevelResetting();
    }

    void RemoveAnimation(unit thisunit, bool islast,int delayed = 0, bool isget = true)
    {
        // Shrinks the cell to zero over spacetime after delayed * 0.05 s; delayed is also the
        // cell's index within its group.
        thisunit.transform.DOScale(new Vector3(0, 0, 0), spacetime).SetDelay(delayed * 0.05f).
            OnPlay(delegate ()
        {
            AudioManager.Instance.PlayAudio(AudioNameDef.GetCoinVoice[0], DataCenter.Instance.PlayerData.UICameraTrans);
            if (isget)
            {
                // Points rise by 10 per index, so a group of n earns 5 * n * n. For example, 3
                // cells give 5 + 15 + 25 = 45.
                int addscore = delayed * 10 + 5;

                Transform effect = SpawnManager.Instance.SpawnSingleItem("ScoreNum", 5);
                effect.GetChild(0).GetComponent<Text>().text = addscore.ToString();
                effect.position = thisunit.transform.position;

                // The number waits spacetime, then flies to the record board over spacetime * 2;
                // the score is added only on arrival.
                effect.DOMove(RecordVector3, spacetime * 2).SetDelay(spacetime).OnComplete(delegate ()
                {
                    SpawnManager.Instance.DespawnItem(effect);
                    AddScore(addscore);
                });
            }
        }).OnComplete(delegate ()
        {
            // Scale is restored before hiding so the cell can be reused at full size by a refill
            // or reset.
            thisunit.GetComponent<RectTransform>().localScale = Vector3.one;
            thisunit.gameObject.SetActive(false);
            if (isget)
            {
                // Each completed removal sets the combo to its index + 1, so the displayed combo
                // ends at the group size.
                ComboTip(delayed + 1);
            }
            if (islast)
            {
                UnitDropOut();
            }
        });
    }

    void UnitMoveY(unit thisunit, int Y, float delayed = 0)
    {
        float move = (Y - line * 0.5f + 0.5f) * unitrect;
        // The true argument snaps the tween to whole units.
        thisunit.transform.DOLocalMoveY(move, spacetime, true).SetDelay(delayed);
    }

    /// <summary>
    /// Same centre-based conversion as UnitMoveY, applied to columns along x.
    /// </summary>
    void UnitMoveX(unit thisunit, int X)
    {
        float move = (X - row * 0.5f + 0.5f) * unitrect;
        thisunit.transform.DOLocalMoveX(move, spacetime, true);
    }

    void SetScoreText (int score)
    {
        ScoreText.text = score.ToString();
    }

    /// <summary>
    /// Moves the shown score 10% of the remaining gap each frame, truncated to an int, until the
    /// gap is 20 or less, then shows the exact target. For example, from 0 toward 45 it shows 4,
    /// then 8. A drop in score skips the loop and is shown at once.
    /// </summary>
    IEnumerator ScoreAnimation()
    {
        while(TargetScore - CurScore > 20)
        {
            CurScore = (int)Mathf.Lerp(CurScore, TargetScore, 0.1f);
            SetScoreText(CurScore);
            yield return null;
        }
        SetScoreText(TargetScore);
        StopCoroutine(ScoreAnimation());
        yield return null;
    } 

    /// <summary>
    /// CurScore is first set to the old target, so a new count-up starts where the previous one was
    /// heading.
    /// </summary>
    void AddScore(int score)
    {
        CurScore = TargetScore;
        TargetScore += score;
        if (!isFinish && TargetScore >= WinScore)
        {
            isFinish = true;
        }
        StartCoroutine(ScoreAnimation());
    }

    /// <summary>
    /// Pass 1 needs 1000 and pass 2 needs 3000. Passes 3 to 5 need 2000 per pass (5 gives 10000),
    /// passes 6 to 10 add 3000 each (10 gives 25000), and later passes add 4000 each (11 gives
    /// 29000).
    /// </summary>
    void SetPassLevel()
    {
        LevelText.text = CurPass.ToString();
        if (CurPass == 1)
        {
            WinScore = 1000;
        }
        else if (CurPass == 2)
        {
            WinScore = 3000;
        }
        else  if (CurPass <= 5)
        {
            WinScore = CurPass * 2000;
        }
        else if(CurPass <= 10)
        {
            WinScore = 10000 + (CurPass - 5) * 3000;
        }
        else
        {
            WinScore = 25000 + (CurPass - 10) * 4000;
        }
        TargetText.text = WinScore.ToString();
    }

    /// <summary>
    /// Replays the combo scale tween from its start on every update, including the reset to 0.
    /// </summary>
    void ComboTip(int combo)
    {
        ComboText.text = combo.ToString();
        ComboUIScale.ResetToBeginning();
        ComboUIScale.PlayForward();
    }

    /// <summary>
    /// Only passes 3, 6, 9, 12, 15 and 20 grant items. Random.Range with ints excludes its upper
    /// bound, so energy is 1 to 5, shield or magnet 1 to 3 and gold 500 to 600.
    /// </summary>
    void GetReward(int pass)
    {
        Dictionary<int, int> Awards = new Dictionary<int, int>();
        switch (pass)
        {
            case 3:
                Awards.Add((int)EnumDataDef.PropDataName.OwnEnergy, Random.Range(1,6));
                break;
            case 6:
                if (Random.Range(0,2) == 0)
                {
                    Awards.Add((int)EnumDataDef.PropDataName.OwnShield, Random.Range(1, 4));
                }
                else
                {
                    Awards.Add((int)EnumDataDef.PropDataName.OwnMagnet, Random.Range(1, 4));
                }
                break;
            case 9:
                Awards.Add((int)EnumDataDef.PropDataName.OwnGold, Random.Range(500,601));
                break;
            case 12:
                Awards.Add((int)EnumDataDef.PropDataName.OwnDiamond, Random.Range(10, 21)); 
                break;
            case 15:
                // Picks a random still-locked id from 50003 to 50005, or grants 88 diamonds when
                // all are unlocked.
                List<int> nopets = new List<int>();
                PetDataHandle p = DataCenter.Instance.PetDataHandle;
                for (int i = 50003; i <= 50005; i++)
                {
                    if (!p.CheckPetUnlock(i))
                    {
                        nopets.Add(i);
                    }
                }
                if (nopets.Count <= 0)
                {
                    Awards.Add((int)EnumDataDef.PropDataName.OwnDiamond, 88);
                }
                else
                {
                    Awards.Add(nopets[UnityEngine.Random.Range(0,nopets.Count)], 1);
                }
                
                break;
            case 20:
                // Grants id 4101 if CheckRoleUnlock reports it locked, otherwise 188 diamonds.
                if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(4101))
                {
                    Awards.Add(4101, 1);
                }
                else
                {
                    Awards.Add((int)EnumDataDef.PropDataName.OwnDiamond, 188);
                }
                break;
            default:
                break;
        }

        if (Awards.Count != 0)
        {
            // Awards are added to the fetched PlayerData, which is then assigned back to
            // DataCenter before the award panel opens.
            PlayerData Awarddata = DataCenter.Instance.PlayerData;
            foreach (KeyValuePair<int,int> goods in Awards)
            {
                Awarddata.AllAdd(goods.Key, goods.Value);
            }
            DataCenter.Instance.PlayerData = Awarddata;
            this.ShowPanel<GetPropPanel>(new GetPropContextInfo(Awards, "Image/CommonIcon/", "TitleCongratulationsGet"));
        }
    }

    /// <summary>
    /// Swaps the looping background tracks: true stops UI_main and plays background_run, and false
    /// does the reverse.
    /// </summary>
    void SetMusic(bool open)
    {
        if (open)
        {
            AudioManager.Instance.StopAudio("UI_main");
            AudioManager.Instance.PlayAudio("background_run", DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.BgMusic);
        }
        else
        {
            AudioManager.Instance.StopAudio("background_run");
            AudioManager.Instance.PlayAudio("UI_main", DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.BgMusic);
        }
    }
}
