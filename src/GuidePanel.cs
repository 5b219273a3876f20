/*
 * A tutorial overlay that walks the player through numbered guide steps by lifting one target
 * button above everything else and pointing at it. PopUpButton gives the button its own Canvas on
 * the "Modal" sorting layer and a GraphicRaycaster, SetMaskVisible dims the screen, a hint image
 * is shown, and SetPointPosition parents a cloned finger under the button. Most StartStepN methods
 * register a handler on the button's EventTriggerListener, which reports FinishGuide(N) to
 * GuideManager and removes itself. Other steps expect an outside caller to invoke the matching
 * Step or EndStep method. AtkBtn and JumpBtn carry over between calls, so later steps rely on them
 * being set by earlier steps. PopedButtons records every lifted button so that UnPopAllButton and
 * ClearButtonCache can put them back.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class GuidePanel : UIBoxBase
{
    /// <summary>
    /// Every button passed to PopUpButton, each listed once; only ClearButtonCache empties it.
    /// </summary>
    private List<GameObject> PopedButtons;

    /// <summary>
    /// Set by StartStep3, 21 and 22, and reused by later jump and step-5 methods.
    /// </summary>
    private GameObject AtkBtn;
    private GameObject JumpBtn;
    private Image Mask;
    private UIImage TeacherImg;
    private UIImage PointFinger;
    private UIImage PointFingerRight;

    private UIImage Img01;
    private UIImage Img02;
    private UIImage Img03;
    private UIImage Img04_1;
    private UIImage Img04_2;
    private UIImage Img05;
    private UIImage Img06;
    private UIImage Img07;
    private UIImage Img08;
    private UIImage Img09;
    private UIImage Img23;
    /// <summary>
    /// Holds every hint and finger image so OnShow can hide them all in one loop.
    /// </summary>
    private List<UIImage> tipImgs;

    /// <summary>
    /// Captured when the component is constructed, so GuideManager.Instance must already exist at
    /// that point.
    /// </summary>
    private GuideManager guideManager = GuideManager.Instance;

    protected override void OnCreate()
    {
        base.OnCreate();
        // Dimming comes from this panel's Mask through SetMaskVisible.
        NeedBlackBG = false;
        PopedButtons = new List<GameObject>();
        tipImgs = new List<UIImage>();

        Mask = transform.Find("Mask").GetComponent<Image>();
        PointFinger = GetElement<UIImage>("PointFinger");
        PointFingerRight = GetElement<UIImage>("PointFingerRight");

        Img01 = GetElement<UIImage>("Img01");
        Img02 = GetElement<UIImage>("Img02");
        Img03 = GetElement<UIImage>("Img03");
        Img04_1 = GetElement<UIImage>("Img04_1");
        Img04_2 = GetElement<UIImage>("Img04_2");
        Img05 = GetElement<UIImage>("Img05");
        Img06 = GetElement<UIImage>("Img06");
        Img07 = GetElement<UIImage>("Img07");
        Img08 = GetElement<UIImage>("Img08");
        Img09 = GetElement<UIImage>("Img09");
        Img23 = GetElement<UIImage>("Img23");

        tipImgs.Add(PointFinger);
        tipImgs.Add(PointFingerRight);
        tipImgs.Add(Img01);
        tipImgs.Add(Img02);
        tipImgs.Add(Img03);
        tipImgs.Add(Img04_1);
        tipImgs.Add(Img04_2);
        tipImgs.Add(Img05);
        tipImgs.Add(Img06);
        tipImgs.Add(Img07);
        tipImgs.Add(Img08);
        tipImgs.Add(Img09);
        tipImgs.Add(Img23);
    }

    protected override void OnShow()
    {
        base.OnShow();

        // Each showing starts undimmed with no hints visible, so images left by an unfinished step
        // do not carry over.
        SetMaskVisible(false);

        for (var i = 0; i < tipImgs.Count; i++)
        {
            //图片可能已经被释放了
            tipImgs[i].Hide();
        }
    }

    private void SetMaskVisible(bool visible)
    {
        if (visible)
        {
            // Black at 40% alpha dims everything below the lifted buttons; alpha 0 keeps the Mask
            // object but makes it invisible.
            Mask.color = new Color(0, 0, 0, 0.4f);
        }
        else
        {
            Mask.color = new Color(0, 0, 0, 0);
        }
    }

    private void PopUpButton(GameObject btn)
    {
        // The Contains check stops duplicates when a button is lifted again, as OnClickJump does
        // with AtkBtn.
        if (!PopedButtons.Contains(btn))
        {
            PopedButtons.Add(btn);
        }

        // An existing Canvas is reused, so lifting after UnPopButtonNoDestroy just turns override
        // sorting back on.
        var layerCanvas = btn.GetComponent<Canvas>();

        if (layerCanvas == null)
        {
            layerCanvas = btn.AddComponent<Canvas>();
        }

        if (!btn.activeInHierarchy)
        {
            btn.SetActive(true);
        }

        // With override sorting, the button draws by its own layer and order instead of its parent
        // canvas.
        layerCanvas.overrideSorting = true;
        layerCanvas.sortingLayerName = "Modal";
        layerCanvas.sortingOrder = 5;

        // The nested Canvas gets its own raycaster so the lifted button keeps receiving pointer
        // input.
        if (btn.GetComponent<GraphicRaycaster>() == null)
        {
            btn.AddComponent<GraphicRaycaster>();
        }
    }

    //重新计算层级
    private void UnPopButton(GameObject btn)
    {
        // The raycaster is destroyed before the Canvas because GraphicRaycaster requires a Canvas
        // on the same object.
        var layerCanvas = btn.GetComponent<Canvas>();
        var graph = btn.GetComponent<GraphicRaycaster>();


        if (graph != null)
        {
            Destroy(graph);
        }

        if (layerCanvas != null)
        {
            Destroy(layerCanvas);
        }

        // The off/on toggle makes Unity re-evaluate the button's canvas state, since Destroy only
        // takes effect at the end of the frame.
        btn.SetActive(false);
        btn.SetActive(true);
    }

    /// <summary>
    /// Drops the button back to its parent's sorting but keeps the Canvas and raycaster for a later
    /// PopUpButton.
    /// </summary>
    private void UnPopButtonNoDestroy(GameObject btn)
    {
        var layerCanvas = btn.GetComponent<Canvas>();
        var graph = btn.GetComponent<GraphicRaycaster>();

        if (layerCanvas != null)
        {
            layerCanvas.overrideSorting = false;
        }

        btn.SetActive(false);
        btn.SetActive(true);
    }


    /// <summary>
    /// Each call clones a new finger from the left or right template, so a button pointed at twice
    /// gets two fingers. They are cleaned up only by RemoveDynamicElements, which runs in OnHide,
    /// EndStep5 and EndStep12.
    /// </summary>
    public void SetPointPosition(Transform trans, bool leftPoint = true)
    {
        UIImage finger;
        if (leftPoint)
        {
            finger = AddElement<UIImage>(PointFinger.gameObject, "tempPoint");
        }
        else
        {
            finger = AddElement<UIImage>(PointFingerRight.gameObject, "tempPoint");
        }

        finger.Show();


        // Parenting with worldPositionStays false, then zeroing local position and rotation, puts
        // the finger on the target's pivot.
        finger.transform.SetParent(trans, false);

        finger.transform.localPosition = Vector3.zero;
        finger.transform.localRotation = Quaternion.identity;
    }

    protected override void OnHide()
    {
        RemoveDynamicElements();
    }

    /// <summary>
    /// Restores every recorded button but keeps them in the list.
    /// </summary>
    public void UnPopAllButton()
    {
        for (var i = 0; i < PopedButtons.Count; i++)
            UnPopButton(PopedButtons[i]);
    }

    public void ClearButtonCache()
    {
        UnPopAllButton();

        for (var i = 0; i < PopedButtons.Count; i++)
        {
            //因为界面会重新加载，所以此处直接置空
            PopedButtons[i] = null;
        }

        PopedButtons.Clear();
    }

    //主界面
    public void StartStep2()
    {
        Img01.Show();
        // The coroutine is started by name, so it can be stopped with StopCoroutine and the same
        // string.
        StartCoroutine("WaitForSeconds");
    }

    IEnumerator WaitForSeconds()
    {
        // After 3 seconds, guide 2 finishes on its own with no input from the player.
        yield return new WaitForSeconds(3);
        EndStep2();
    }

    void EndStep2()
    {
        guideManager.FinishGuide(2);
        StopCoroutine("WaitForSeconds");
    }


    //战斗
    public void StartStep3(GameObject btn)
    {
        Img02.Show();
        SetMaskVisible(true);
        AtkBtn = btn;
        PopUpButton(AtkBtn);
        SetPointPosition(AtkBtn.transform);
        //其它监听
        EventTriggerListener.Get(AtkBtn.gameObject).onDown += OnClickAtk;
    }

    void OnClickAtk(GameObject go)
    {
        guideManager.FinishGuide(3);
        // The handler is removed through AtkBtn, so AtkBtn must still refer to the pressed button.
        EventTriggerListener.Get(AtkBtn.gameObject).onDown -= OnClickAtk;
    }

    public void StartStep21(GameObject btn)
    {
        SetMaskVisible(true);
        AtkBtn = btn;
        PopUpButton(AtkBtn);
        SetPointPosition(AtkBtn.transform);
        //其它监听
        EventTriggerListener.Get(AtkBtn.gameObject).onDown += OnClickBSAtk;
    }

    void OnClickBSAtk(GameObject go)
    {
        guideManager.FinishGuide(21);
        EventTriggerListener.Get(AtkBtn.gameObject).onDown -= OnClickBSAtk;
    }

    public void StartStep22(GameObject btn)
    {
        Img09.Show();
        SetMaskVisible(true);
        AtkBtn = btn;
        // Override sorting is reset before the button is lifted again, in case an earlier step
        // left this button lifted.
        UnPopButtonNoDestroy(AtkBtn);
        PopUpButton(AtkBtn);
        SetPointPosition(AtkBtn.transform);
        //其它监听
        EventTriggerListener.Get(AtkBtn.gameObject).onDown += OnClickBSSPAtk;
    }

    void OnClickBSSPAtk(GameObject go)
    {
        guideManager.FinishGuide(22);
        UnPopButtonNoDestroy(AtkBtn);
        EventTriggerListener.Get(AtkBtn.gameObject).onDown -= OnClickBSSPAtk;
    }

    //跳跃
    public void StartStep4(GameObject btn)
    {
        SetMaskVisible(true);

        Img03.Show();

        JumpBtn = btn;

        // StartStep4 needs AtkBtn from an earlier step; the attack button goes down while the jump
        // button is lifted.
        UnPopButton(AtkBtn);
        PopUpButton(JumpBtn);

        SetPointPosition(JumpBtn.transform);

        // Assignment replaces any onDown handlers already on the jump button, unlike the += used
        // for the attack steps.
        EventTriggerListener.Get(JumpBtn.gameObject).onDown = OnClickJump;
    }

    void OnClickJump(GameObject go)
    {
        guideManager.FinishGuide(4);

        // Once the jump is done, the attack button is lifted again, so both buttons are lifted
        // after this step.
        PopUpButton(AtkBtn);
        EventTriggerListener.Get(JumpBtn.gameObject).onDown -= OnClickJump;
    }

    /// <summary>
    /// The JumpBtn parameter hides the field, so the field keeps the button from StartStep4, and
    /// EndStep5 restores that one. No handler is added here; the caller drives Step5DoubleJump and
    /// EndStep5.
    /// </summary>
    public void StartStep5(GameObject JumpBtn)
    {
        SetMaskVisible(true);
        Img04_1.Show();
        SetPointPosition(JumpBtn.transform);

        UnPopButton(AtkBtn);
        PopUpButton(JumpBtn);
    }

    public void Step5DoubleJump(GameObject JumpBtn)
    {
        SetMaskVisible(true);
        Img04_1.Hide();
        Img04_2.Show();
        SetPointPosition(JumpBtn.transform);

        UnPopButton(AtkBtn);
        PopUpButton(JumpBtn);
    }

    public void EndStep5()
    {
        SetMaskVisible(false);
        Img04_2.Hide();
        UnPopButtonNoDestroy(AtkBtn);
        UnPopButtonNoDestroy(JumpBtn);
        guideManager.FinishGuide(5);
        // Removes the fingers cloned by StartStep5 and Step5DoubleJump.
        RemoveDynamicElements();
    }

    //胜利(下一步)
    public void StartStep6(GameObject nextBtn)
    {
        // Restores every lifted button before the next button is raised.
        UnPopAllButton();
        PopUpButton(nextBtn);
        SetPointPosition(nextBtn.transform);
        // Assigning onClick replaces any handler already on the button.
        EventTriggerListener.Get(nextBtn.gameObject).onClick = OnClickNext;
    }

    void OnClickNext(GameObject go)
    {
        guideManager.FinishGuide(6);
        // The handler removes itself through go, the object it was called for.
        EventTriggerListener.Get(go).onClick -= OnClickNext;
        ClearButtonCache();
    }


    //主界面
    public void StartStep7()
    {
    }

    //第二关引导
    public void StartStep8(GameObject startBtn)
    {
        SetMaskVisible(true);
        PopUpButton(startBtn);
        SetPointPosition(startBtn.transform);
        EventTriggerListener.Get(startBtn.gameObject).onClick = OnClickStartPass;
    }

    void OnClickStartPass(GameObject go)
    {
        guideManager.FinishGuide(8);
        EventTriggerListener.Get(go).onClick -= OnClickStartPass;
        ClearButtonCache();
    }

    public void StartStep9(GameObject closeBtn)
    {
        PopUpButton(closeBtn);
        // The close buttons use the right-hand finger.
        SetPointPosition(closeBtn.transform, false);
        EventTriggerListener.Get(closeBtn).onClick = OnClickSecondPassClose;
    }

    void OnClickSecondPassClose(GameObject go)
    {
        guideManager.FinishGuide(9);
        EventTriggerListener.Get(go).onClick -= OnClickSecondPassClose;
        ClearButtonCache();
    }


    public void StartStep10(GameObject signBtn)
    {
        PopUpButton(signBtn);
        SetPointPosition(signBtn.transform);
        EventTriggerListener.Get(signBtn).onClick = OnClickSign;
    }

    void OnClickSign(GameObject go)
    {
        // The button is restored but stays in PopedButtons until ClearButtonCache runs.
        UnPopButton(go);
        guideManager.FinishGuide(10);
        EventTriggerListener.Get(go).onClick -= OnClickSign;
    }


    public void StartStep11(GameObject CharaBtn)
    {
        SetMaskVisible(true);
        PopUpButton(CharaBtn);
        SetPointPosition(CharaBtn.transform);
        EventTriggerListener.Get(CharaBtn).onClick = OnClickChara;
    }

    void OnClickChara(GameObject go)
    {
        UnPopButton(go);
        guideManager.FinishGuide(11);
        EventTriggerListener.Get(go).onClick -= OnClickChara;
    }


    public void StartStep12(GameObject GrowBtn)
    {
        SetMaskVisible(true);
        Img05.Show();
        PopUpButton(GrowBtn);
        SetPointPosition(GrowBtn.transform);
    }

    /// <summary>
    /// The caller decides when the grow step is done; this restores the button and removes the
    /// finger.
    /// </summary>
    public void EndStep12(GameObject GrowBtn)
    {
        UnPopButtonNoDestroy(GrowBtn);
        Img05.Hide();
        RemoveDynamicElements();
        guideManager.FinishGuide(12);
    }

    public void StartStep13(GameObject closeBtn)
    {
        Img09.Show();
        SetMaskVisible(true);
        PopUpButton(closeBtn);
        SetPointPosition(closeBtn.transform, false);
        EventTriggerListener.Get(closeBtn).onClick = OnClickThirdPassClose;
    }

    void OnClickThirdPassClose(GameObject go)
    {
        // Shows SkillGiftPanel with 45 only when role 2101 is not unlocked and GetGameMode returns
        // true.
        if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(2101) &&
            DataCenter.Instance.PlayerData.GetGameMode())
        {
            ShowPanel<SkillGiftPanel>(45);
        }

        Img09.Hide();
        guideManager.FinishGuide(13);
        EventTriggerListener.Get(go).onClick -= OnClickThirdPassClose;
        ClearButtonCache();
    }

    //主角
    public void StartStep14(GameObject startGameBtn)
    {
        SetMaskVisible(true);
        PopUpButton(startGameBtn);
        SetPointPosition(startGameBtn.transform);
        // Clicking start finishes the step at once; Step14Switched and Step14UseRoleFinished are
        // called from outside to move the highlight between buttons.
        EventTriggerListener.Get(startGameBtn).onClick = Step14Finished;
    }

    public void Step14Switched(GameObject go, GameObject useRoleBtn)
    {
        UnPopButton(go);
        PopUpButton(useRoleBtn);
        Img06.Show();
        SetPointPosition(useRoleBtn.transform);
        // Guide 14 is reported here, and Step14Finished reports it again.
        guideManager.FinishGuide(14);
    }

    public void Step14UseRoleFinished(GameObject useRoleBtn, GameObject startGameBtn)
    {
        UnPopButton(useRoleBtn);
        Img06.Hide();
        PopUpButton(startGameBtn);
        SetPointPosition(startGameBtn.transform);
    }

    public void Step14Finished(GameObject startGameBtn)
    {
        guideManager.FinishGuide(14);
        EventTriggerListener.Get(startGameBtn).onClick -= Step14Finished;
        ClearButtonCache();
    }


    public void StartStep15()
    {
        guideManager.FinishGuide(15);
    }

    public void StartStep16(GameObject startBtn)
    {
        SetMaskVisible(true);
        PopUpButton(startBtn);
        SetPointPosition(startBtn.transform);
        EventTriggerListener.Get(startBtn.gameObject).onClick = OnClickStartPass4;
    }

    void OnClickStartPass4(GameObject go)
    {
        guideManager.FinishGuide(16);
        EventTriggerListener.Get(go).onClick -= OnClickStartPass4;
        ClearButtonCache();
    }

    public void StartStep17(GameObject closeBtn)
    {
        PopUpButton(closeBtn);
        SetPointPosition(closeBtn.transform, false);
        EventTriggerListener.Get(closeBtn).onClick = OnClick4thPassClose;
    }

    void OnClick4thPassClose(GameObject go)
    {
        guideManager.FinishGuide(17);
        EventTriggerListener.Get(go).onClick -= OnClick4thPassClose;
        ClearButtonCache();
    }


    //宠物引导
    public void StartStep18(GameObject PetBtn)
    {
        SetMaskVisible(true);

        PopUpButton(PetBtn);
        SetPointPosition(PetBtn.transform);
        EventTriggerListener.Get(PetBtn).onClick = OnClickPet;
    }

    void OnClickPet(GameObject go)
    {
        Img07.Hide();
        UnPopButton(go);
        guideManager.FinishGuide(18);
        EventTriggerListener.Get(go).onClick -= OnClickPet;
    }

    //宠物引导
    public void StartStep19(GameObject onBoardBtn)
    {
        Img07.Show();
        SetMaskVisible(true);

        PopUpButton(onBoardBtn);
        SetPointPosition(onBoardBtn.transform);
        // The += adds this handler alongside any the button already has.
        EventTriggerListener.Get(onBoardBtn).onClick += OnClickGrowPet;
    }

    void OnClickGrowPet(GameObject go)
    {
        Img07.Hide();
        UnPopButton(go);
        guideManager.FinishGuide(19);
        EventTriggerListener.Get(go).onClick -= OnClickGrowPet;
    }

    public void StartStep20(GameObject closeBtn)
    {
        SetMaskVisible(true);
        PopUpButton(closeBtn);
        SetPointPosition(closeBtn.transform, false);
        EventTriggerListener.Get(closeBtn).onClick += OnClick5thPassClose;
    }

    void OnClick5thPassClose(GameObject go)
    {
        var skillGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<SkillGiftPanel>(null);
        // Setting both callbacks to CheckGuideStep before showing means closing the gift, by
        // either path, continues the guide checks.
        skillGiftPanel.OnGiftCancel = skillGiftPanel.CheckGuideStep;
        skillGiftPanel.OnGiftConfirm = skillGiftPanel.CheckGuideStep;

        skillGiftPanel.ShowPanel<SkillGiftPanel>(42);
        guideManager.FinishGuide(20);
        EventTriggerListener.Get(go).onClick -= OnClick5thPassClose;
        ClearButtonCache();
    }

    public void StartStep23(GameObject eggskillBtn)
    {
        PopUpButton(eggskillBtn);
        Img23.Show();
        SetMaskVisible(true);

        SetPointPosition(eggskillBtn.transform, false);
        // GamePanel is shown and FillEggPower is called before the player is asked to tap the
        // skill button.
        ShowPanel<GamePanel>().FillEggPower();
        EventTriggerListener.Get(eggskillBtn).onClick += OnClickEggSkill;
    }


    private void OnClickEggSkill(GameObject go)
    {
        UnPopButton(go);
        guideManager.FinishGuide(23);
        EventTriggerListener.Get(go).onClick -= OnClickEggSkill;
        ClearButtonCache();
    }


    public void StartStep24(GameObject growUpBtn)
    {
        Img06.Show();
        SetMaskVisible(true);
        PopUpButton(growUpBtn);
        SetPointPosition(growUpBtn.transform);
        EventTriggerListener.Get(growUpBtn).onClick += OnClickGrowUpPet;
    }

    private void OnClickGrowUpPet(GameObject go)
    {
        Img06.Hide();
        UnPopButton(go);
        guideManager.FinishGuide(24);
        EventTriggerListener.Get(go).onClick -= OnClickGrowUpPet;
    }
}
