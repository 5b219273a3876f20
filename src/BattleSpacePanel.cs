/*
 * Runs the in-run battle HUD. It wires the jump, attack, skill and pause buttons to the running
 * role, and redraws hearts, distance, the monster or boss bar and bonus popups as PropDetailInfo
 * receives PropTotalInfo messages. OnShow calls GameInfoShow, which rebuilds every widget from
 * GameData and DataCenter and registers the panel with PropManager. OnHide undoes that
 * registration and clears the heart list, so each show must be paired with a hide. FlashFlag
 * blocks input while StartNumFlash plays a countdown, and the countdown coroutine resumes the game
 * when it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BattleSpacePanel : UIBoxBase, IProp
{
	/// <summary>
	/// One heart widget per point of max HP, in order. HpInit fills it and GameInfoRelease empties
	/// it.
	/// </summary>
	private List<UIImageDot> HPList = new List<UIImageDot>();

	/// <summary>
	/// Maps a boss bar tier, 1 to 4, to a sprite name. BossHPShow uses it to colour the fill and
	/// the background.
	/// </summary>
	private Dictionary<int, string> HPT = new Dictionary<int, string>();

	private int DistanceDigit = 5;

	private int HpMax = 6;

	/// <summary>
	/// Overwritten with GameData.MaxHp by HpInit, so the initial 10 only holds until the first
	/// show.
	/// </summary>
	private int HpMaxMax = 10;

	/// <summary>
	/// Current scale of the countdown digit being animated. It restarts at 1.2 for each digit.
	/// </summary>
	private float scale = 1.2f;

	/// <summary>
	/// False while the countdown runs. Jump, attack, skill and pause input is ignored until
	/// CancleNumFlash sets it back.
	/// </summary>
	private bool FlashFlag = true;

	private BattleBarElement MonsterInfoOB;

	private GameObject BossInfoOB;

	private Slider BossHPSlider;

	private UIButton JumpBtn;

	private UIButton FightBtn;

	private RoleSkillElement FirstSkill;

	private RoleSkillElement SecondSkill;

	private RoleSkillElement SpecialSkill;

	private Text DistanceTxt;

	private Slider DistanceSlider;

	private GameObject HPobject;

	private GameObject BounsShow;

	/// <summary>
	/// The button positions captured in OnCreate. RoleControlInit uses them to swap the two
	/// buttons.
	/// </summary>
	private Vector3 JumpV3;

	private Vector3 AttackV3;

	private int DistanceNum;

	/// <summary>
	/// Last distance drawn, used to skip redundant redraws. Because it starts at 0, a first
	/// distance of 0 is never drawn.
	/// </summary>
	private int DistanceNumLast;

	private Transform m_Num;

	private int index;

	private float resumeTime;

	/// <summary>
	/// Looks up child widgets by path once. BossHpShowInit must run only once, since Dictionary.Add
	/// throws on a key that already exists.
	/// </summary>
	protected override void OnCreate()
	{
		base.OnCreate();
		MonsterInfoOB = GetElement<BattleBarElement>("InfoList/MonsterAims");
		BossInfoOB = base.transform.Find("InfoList/BossAims").gameObject;
		BossHPSlider = base.transform.Find("InfoList/BossAims/BossHPSlider").GetComponent<Slider>();
		BossHpShowInit();
		JumpBtn = GetElement<UIButton>("PlayerCtr/JumpBtn");
		FightBtn = GetElement<UIButton>("PlayerCtr/FightBtn");
		JumpBtn.OnBindEventDown(ButtonJumpDown);
		FightBtn.OnBindEventDown(ButtonFightDown);
		// Taken before any swap, so these are the layout's own positions.
		JumpV3 = JumpBtn.transform.localPosition;
		AttackV3 = FightBtn.transform.localPosition;
		FirstSkill = GetElement<RoleSkillElement>("PlayerCtr/FirstBtn");
		SecondSkill = GetElement<RoleSkillElement>("PlayerCtr/SecondBtn");
		SpecialSkill = GetElement<RoleSkillElement>("PlayerCtr/SpecialBtn");
		FirstSkill.OnBindEventClick(ButtonClick);
		SecondSkill.OnBindEventClick(ButtonClick);
		SpecialSkill.OnBindEventClick(ButtonClick);
		DistanceTxt = GetElement<UIText>("PlayerCtr/DistanceInfo/Distance_Txt").GetComponent<Text>();
		DistanceSlider = base.transform.Find("PlayerCtr/DistanceInfo/DistanceSlider").GetComponent<Slider>();
		HPobject = base.transform.Find("HPList/HPChild0").gameObject;
		BounsShow = base.transform.Find("BounsShow").gameObject;
		GetElement<UIButton>("PlayerCtr/PauseBtn").OnBindEventClick(ButtonClick);
	}

	protected override void OnShow()
	{
		base.OnShow();
		GameInfoShow();
		SingletonNoMono<MessageCenter>.Instance.AddListener<object>(BindingDataBase.ClassType.GuideCheck.ToString(), OnGuideCheck);
		// Until the FirstStart guide group leaves 0, the skill buttons stay hidden. ShowSkill
		// reveals them.
		if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.FirstStart] == 0)
		{
			if (null != FirstSkill)
			{
				FirstSkill.Hide();
			}
			if (null != SecondSkill)
			{
				SecondSkill.Hide();
			}
			if (null != SpecialSkill)
			{
				SpecialSkill.Hide();
			}
		}
	}

	protected override void OnHide()
	{
		base.OnHide();
		GameInfoRelease();
		SingletonNoMono<MessageCenter>.Instance.RemoveListener<object>(BindingDataBase.ClassType.GuideCheck.ToString(), OnGuideCheck);
	}

	private void ButtonJumpDown(GameObject go)
	{
		MiscUIDOAnimation.BtnDownAnimation(go);
		// Input is dropped during the countdown or after the run is lost.
		if (FlashFlag && !GameData.Instance.IsLose)
		{
			SingletonNoMono<RoleService>.Instance.GetRunningRole().SendInputEvent(RoleAniStates.RoleEventType.Jump);
		}
	}

	private void ButtonFightDown(GameObject go)
	{
		MiscUIDOAnimation.BtnDownAnimation(go);
		if (FlashFlag && !GameData.Instance.IsLose)
		{
			SingletonNoMono<RoleService>.Instance.GetRunningRole().SendInputEvent(RoleAniStates.RoleEventType.Attack);
		}
	}

	private void ButtonClick(GameObject go)
	{
		if (!FlashFlag)
		{
			return;
		}
		// Dispatch is by GameObject name, so each button in the hierarchy must keep its name.
		// Hiding triggers OnHide and releases the HUD state; showing the panel again rebuilds it.
		if (go.name.Equals("PauseBtn"))
		{
			Hide();
			ShowPanel<PausePanel>();
		}
		else if (go.name.Equals("FirstBtn"))
		{
			FirstSkill.ButtonClick();
		}
		else if (go.name.Equals("SecondBtn"))
		{
			SecondSkill.ButtonClick();
		}
		else if (go.name.Equals("SpecialBtn"))
		{
			// Only role 1201 plays the extra effect, and only when ButtonClick returns true. Other
			// roles just fire the skill.
			if (SingletonNoMono<RoleService>.Instance.GetRunningRole().Id == 1201)
			{
				if (SpecialSkill.ButtonClick())
				{
					StartCoroutine(PlayEffect());
				}
			}
			else
			{
				SpecialSkill.ButtonClick();
			}
		}
	}

	/// <summary>
	/// Plays the skill sound and waits 0.5 s of scaled time. It then stops the game until the
	/// screen effect finishes, and PlaySPSkill resumes it. If no effect is created, the game is
	/// never stopped.
	/// </summary>
	private IEnumerator PlayEffect()
	{
		AudioManager.Instance.PlayAudio("Role_skill", SingletonNoMono<RoleService>.Instance.GetRunningRole().transform);
		yield return new WaitForSeconds(0.5f);
		ScreenEffect se = ScreenEffectManager.Instance.CreateScreenEffect((uint)EScreenEffectType.Skill);
		if (se != null)
		{
			GameSceneManager.Instance.GameStop();
			se.SetEffectFinish(PlaySPSkill);
		}
	}

	private void PlaySPSkill()
	{
		GameSceneManager.Instance.GameContinue();
	}

	/// <summary>
	/// Resets input, then redraws bar, skills, distance, hearts and button layout from current game
	/// data before taking notifications.
	/// </summary>
	public void GameInfoShow()
	{
		FlashFlag = true;
		BarInit();
		SkillInit();
		Distance();
		HpInit();
		RoleControlInit();
		MonoSingleton<PropManager>.Instance.RegisterNotify(this);
	}

	/// <summary>
	/// Emptying HPList lets the next HpInit add hearts from index 0. HpInit indexes the list as if
	/// it started empty.
	/// </summary>
	public void GameInfoRelease()
	{
		HPList.Clear();
		MonoSingleton<PropManager>.Instance.UnRegisterNotify(this);
	}

	public void ShowSkill()
	{
		if (null != FirstSkill)
		{
			FirstSkill.Show();
		}
		if (null != SecondSkill)
		{
			SecondSkill.Show();
		}
		if (null != SpecialSkill)
		{
			SpecialSkill.Show();
		}
	}

	/// <summary>
	/// Every branch needs SubMode ModeBarInfo, and the ID picks the action. The heart ID comes from
	/// PropDataName and the others from GameOtherInfo. val.count means different things per branch:
	/// boss config id, boss current HP or bonus score.
	/// </summary>
	public void PropDetailInfo(PropTotalInfo val)
	{
		if (val.ID == (int)EnumDataDef.PropDataName.HeartInGame && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			AddHp(val.vpos);
		}
		else if (val.ID == (int)EnumDataDef.GameOtherInfo.LessBlood && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			MinusHp();
		}
		else if (val.ID == (int)EnumDataDef.GameOtherInfo.BounsGroup && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			BounsDisappear(BounsShow.transform, val.count);
		}
		else if (val.ID == (int)EnumDataDef.GameOtherInfo.RunDistance && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			Distance();
		}
		else if (val.ID == (int)EnumDataDef.GameOtherInfo.RoleDeath && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			PlayerData playerData = DataCenter.Instance.PlayerData;
			// When prop 10043 is held, the revive panel opens in the Free state. Otherwise it
			// opens with its default state.
			if (playerData.PropDataInfo[10043] > 0)
			{
				Hide();
				UIBoxBase uIBoxBase = ShowPanel<ReBornPackPanel>();
				uIBoxBase.SetStateData(EnumDataDef.ReBornState.Free);
			}
			else
			{
				Hide();
				ShowPanel<ReBornPackPanel>();
			}
		}
		else if (val.ID == (int)EnumDataDef.GameOtherInfo.KillMaster && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			MonsterInfoOB.UpdateShowInfo();
		}
		else if (val.ID == (int)EnumDataDef.GameOtherInfo.BossAppear && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			DataCenter.Instance.PlayerData.GameBattleSpaceStateChange((int)EnumDataDef.GameBattleSpaceInfo.ChallengeBoss);
			MonsterInfoOB.Hide();
			BossInfoOB.SetActive(value: true);
			// Boss HP starts full at the configured maximum for the boss id in val.count.
			GameData.Instance.BossMaxHp = ConfigDataT<BossData>.dataMap[val.count].hp;
			GameData.Instance.BossCurHp = GameData.Instance.BossMaxHp;
			MonoSingleton<EffectManager>.Instance.PlayEffect(BossInfoOB.transform, "40091", isLoop: false);
		}
		else if (val.ID == (int)EnumDataDef.GameOtherInfo.BossHd && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			GameData.Instance.BossCurHp = val.count;
			new MiscUGUIAnimation().BossHpShake(BossInfoOB);
			BossHPShow(GameData.Instance.BossMaxHp, GameData.Instance.BossCurHp);
		}
		else if (val.ID == (int)EnumDataDef.GameOtherInfo.BossDead && val.SubMode == EnumDataDef.GameOtherInfo.ModeBarInfo)
		{
			DataCenter.Instance.PlayerData.GameBattleSpaceStateChange((int)EnumDataDef.GameBattleSpaceInfo.CommonMonster);
			GameData.Instance.ReachGoal((int)EnumDataDef.GameInMode.ModeKillBoss);
			MonsterInfoOB.Show();
			BossInfoOB.SetActive(value: false);
		}
	}

	private void BossHpShowInit()
	{
		HPT.Add(1, "HPGReen");
		HPT.Add(2, "HPYellow");
		HPT.Add(3, "HPRed");
		HPT.Add(4, "HPEmpty");
	}

	/// <summary>
	/// Splits boss HP into three equal tiers, drawn one at a time on a single slider with the next
	/// tier's colour behind it. num comes from integer division: MaxHp 300 gives num 100. CurHP 250
	/// shows "x2" at (250-200)/100 = 0.5, 150 shows "x1" at 0.5, and 50 hides the count at 0.5.
	/// Values above MaxHp or below 0 match no branch and leave the bar unchanged.
	/// </summary>
	public void BossHPShow(int MaxHp, int CurHP)
	{
		float num = MaxHp / 3;
		if (CurHP >= 2f * num && CurHP <= MaxHp)
		{
			GetElement<UIImage>("InfoList/BossAims/BossHPSlider/Background").SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/BattleSpacePanel/" + HPT[2]));
			GetElement<UIImage>("InfoList/BossAims/BossHPSlider/Fill Area/Fill").SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/BattleSpacePanel/" + HPT[1]));
			GetElement<UIText>("InfoList/BossAims/HPNum").SetText("x2");
			GetElement<UIText>("InfoList/BossAims/HPNum").gameObject.SetActive(value: true);
			BossHPSlider.value = ((CurHP - 2f * num > 0f) ? ((CurHP - 2f * num) / num) : 0f);
		}
		else if (CurHP >= 1f * num && CurHP < 2f * num)
		{
			GetElement<UIImage>("InfoList/BossAims/BossHPSlider/Background").SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/BattleSpacePanel/" + HPT[3]));
			GetElement<UIImage>("InfoList/BossAims/BossHPSlider/Fill Area/Fill").SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/BattleSpacePanel/" + HPT[2]));
			GetElement<UIText>("InfoList/BossAims/HPNum").SetText("x1");
			GetElement<UIText>("InfoList/BossAims/HPNum").gameObject.SetActive(value: true);
			BossHPSlider.value = ((CurHP - num > 0f) ? ((CurHP - num) / num) : 0f);
		}
		else if (CurHP >= 0 && CurHP < num)
		{
			GetElement<UIImage>("InfoList/BossAims/BossHPSlider/Background").SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/BattleSpacePanel/" + HPT[4]));
			GetElement<UIImage>("InfoList/BossAims/BossHPSlider/Fill Area/Fill").SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/BattleSpacePanel/" + HPT[3]));
			GetElement<UIText>("InfoList/BossAims/HPNum").gameObject.SetActive(value: false);
			BossHPSlider.value = ((CurHP >= 0) ? (CurHP / num) : 0f);
		}
	}

	/// <summary>
	/// Reads the saved battle state so a panel re-shown during a boss fight keeps the boss bar.
	/// </summary>
	public void BarInit()
	{
		if (DataCenter.Instance.PlayerData.GameBattleSpaceStateCheck((int)EnumDataDef.GameBattleSpaceInfo.ChallengeBoss))
		{
			MonsterInfoOB.Hide();
			BossInfoOB.SetActive(value: true);
			BossHPShow(GameData.Instance.BossMaxHp, GameData.Instance.BossCurHp);
		}
		else
		{
			MonsterInfoOB.Show();
			MonsterInfoOB.ShowInfo(1, 1000);
			BossInfoOB.SetActive(value: false);
		}
	}

	/// <summary>
	/// Finds the current role's changerId entry and takes that entry's skill list. It needs exactly
	/// three skills, filling slots 1 to 3 in order. Any other count shows a tip and leaves the
	/// buttons as they were.
	/// </summary>
	public void SkillInit()
	{
		int num = 0;
		List<int> skillList = ConfigDataT<RoleData>.dataMap[ConfigDataT<RoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].changerId].skillList;
		if (skillList.Count != 3)
		{
			ShowPanel<TipPanel>(new TipData(EnumDataDef.TipType.Stupid, UILanguage.StupidInfo + " RoleData skillList"));
			return;
		}
		foreach (int item in skillList)
		{
			if (num == 0)
			{
				FirstSkill.ShowInfo(num + 1, skillList[num], _unlocked: true);
			}
			else if (num == 1)
			{
				SecondSkill.ShowInfo(num + 1, skillList[num], _unlocked: true);
			}
			else if (num == 2)
			{
				SpecialSkill.ShowInfo(num + 1, skillList[num], _unlocked: true);
			}
			num++;
		}
	}

	/// <summary>
	/// The slider shows the remaining share of the way to the end point. With end x 1000 and
	/// distance 250 it reads 0.75. A negative distance is ignored.
	/// </summary>
	public void Distance()
	{
		DistanceNum = (int)GameData.Instance.BattleDistance;
		if (DistanceNum >= 0 && DistanceNumLast != DistanceNum)
		{
			DistanceNumLast = DistanceNum;
			DistanceTxt.text = LocalNum(DistanceNum, DistanceDigit, ThousandFlag: false);
			DistanceSlider.value = ((DistanceNum >= 0) ? ((CreateBattleSpaceManager.Instance.pEndPoint.x - DistanceNum) / CreateBattleSpaceManager.Instance.pEndPoint.x) : 0f);
		}
	}

	/// <summary>
	/// Creates HpMaxMax hearts named HPChild{i}, all hidden, then shows the first CurHp of them.
	/// CurHp must not exceed MaxHp or the second loop indexes past the list.
	/// </summary>
	public void HpInit()
	{
		HpMaxMax = GameData.Instance.MaxHp;
		Logger.Warning("血量改需求记得通知一下!");
		for (int i = 0; i < HpMaxMax; i++)
		{
			HPList.Add(AddElement<UIImageDot>(HPobject, $"HPChild{i}"));
			HPList[i].ShowAndHide(flag: false);
		}
		for (int j = 0; j < GameData.Instance.CurHp; j++)
		{
			HPList[j].ShowAndHide(flag: true);
		}
	}

	public void RoleControlInit()
	{
		// When control state 2 is off, the jump and attack buttons trade places.
		if (!DataCenter.Instance.PlayerData.GameCtlStateCheck(2))
		{
			JumpBtn.transform.localPosition = AttackV3;
			FightBtn.transform.localPosition = JumpV3;
		}
		else
		{
			JumpBtn.transform.localPosition = JumpV3;
			FightBtn.transform.localPosition = AttackV3;
		}
	}

	/// <summary>
	/// Expects CurHp to be already raised, so it lights the heart at CurHp-1. CurHp 4 lights index
	/// 3, the fourth heart.
	/// </summary>
	public void AddHp(Vector3 vpos)
	{
		Logger.Log("AddHp=" + GameData.Instance.CurHp);
		if (GameData.Instance.CurHp <= HpMaxMax)
		{
			HPList[GameData.Instance.CurHp - 1].ShowAndHide(flag: true);
			MiscUIAnimation.HPAnimationShow(HPList[GameData.Instance.CurHp - 1].ChildImg.gameObject, vpos);
			MiscUIAnimation.DowndateScoreShow(GameData.Instance.Player.transform, addorsub: false);
		}
	}

	/// <summary>
	/// Redraws every heart: indices below CurHp shown, the rest hidden. With 6 hearts and CurHp 2,
	/// indices 0 and 1 show and 2 to 5 hide. Nothing is redrawn when CurHp is at or above the
	/// maximum.
	/// </summary>
	public void MinusHp()
	{
		if (GameData.Instance.CurHp >= HpMaxMax)
		{
			return;
		}
		int num = 0;
		foreach (UIImageDot heart in HPList)
		{
			if (GameData.Instance.CurHp > num)
			{
				heart.ShowAndHide(flag: true);
			}
			else
			{
				heart.ShowAndHide(flag: false);
			}
			num++;
		}
	}

	/// <summary>
	/// The counter and task message each advance by one per call, whatever the score shown.
	/// </summary>
	public void BounsDisappear(Transform parent, int score = 5)
	{
		MiscUIAnimation.BounsFontShow(parent, score);
		GameData.Instance.BoundCount++;
		EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Bouns, 1);
	}

	/// <summary>
	/// Locks input and resets the digit animation before starting the countdown coroutine.
	/// </summary>
	public override void StartNumFlash()
	{
		base.StartNumFlash();
		FlashFlag = false;
		m_Num = base.transform.FindChild("CountTimeNum");
		index = 0;
		scale = 1.2f;
		resumeTime = Time.realtimeSinceStartup;
		StartCoroutine(CancleNumFlash());
	}

	/// <summary>
	/// Every 0.1 s of unscaled real time, it shows the current digit at the current scale and
	/// shrinks the scale by 0.025. Once the scale drops below 1, after about nine ticks, the digit
	/// hides and the next child starts. Because it uses unscaled time, it keeps going while the
	/// time scale is zero. When all children have played it resumes the game and restores input.
	/// </summary>
	private IEnumerator CancleNumFlash()
	{
		while (index < m_Num.childCount)
		{
			if (Time.realtimeSinceStartup > resumeTime + 0.1)
			{
				resumeTime = Time.realtimeSinceStartup;
				m_Num.GetChild(index).gameObject.SetActive(value: true);
				m_Num.GetChild(index).localScale = new Vector3(scale, scale, scale);
				scale -= 0.025f;
				if (scale < 1f)
				{
					m_Num.GetChild(index).gameObject.SetActive(value: false);
					scale = 1.2f;
					index++;
				}
			}
			yield return 0;
		}
		GameSceneManager.Instance.GameContinue();
		FlashFlag = true;
	}

	/// <summary>
	/// The payload is unboxed to int, so any other type throws. Only steps 21 and 22 start a guide;
	/// other values are ignored.
	/// </summary>
	private void OnGuideCheck(object ob)
	{
		switch ((int)ob)
		{
		case 21:
		{
			GuideManager.Instance.StartGuide(new GuidStep21BSAttack(FightBtn));
			break;
		}
		case 22:
		{
			GuideManager.Instance.StartGuide(new GuidStep22BSAttack(SpecialSkill));
			break;
		}
		}
	}
}
