/*
 * Draws one level button with its number and up to three stars. On click it either shows a locked
 * tip or selects the level and opens its info panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPassItem : UIButton
{
    public int passId { get; set; }
    /// <summary>
    /// Values above -1 show the star background and one star per point, up to three. A value of -1
    /// or lower tints the button and number cyan and turns off the gradient.
    /// </summary>
    public int state { get; set; }

    Text PassNum;
    Transform StarBg;
    GameObject Star1, Star2, Star3;
    Gradient PassNumGradient;

    protected override void OnCreate()
    {
        base.OnCreate();
        PassNum = transform.Find("PassNum").GetComponent(typeof(Text)) as Text;
        PassNumGradient = transform.Find("PassNum").GetComponent<Gradient>();
        StarBg = transform.Find("StarBg");
        Star1 = transform.Find("Star1").gameObject;
        Star2 = transform.Find("Star2").gameObject;
        Star3 = transform.Find("Star3").gameObject;
        OnBindEventClick(OnPassClick);
    }

    private void OnPassClick(GameObject go)
    {
        PassDataHandle passData = DataCenter.Instance.PassData;
        // Levels numbered above curUnlockPass are locked.
        if (passId > passData.curUnlockPass)
        {
            this.ShowPanel<TipPanel>(new TipData(EnumDataDef.TipType.Confirm, "当前关卡未解锁", null));
            return;
        }
        // Set before the panel opens; the handle is assigned back to DataCenter afterwards.
        passData.curGamePass = passId;//设置当前游戏关卡
        //Loading to PassInfoPanel
        this.ShowPanel<PassInfoPanel>(passId);

        DataCenter.Instance.PassData = passData;
    }

    private void OnEnable()
    {
        // Skips the show animation when no tweener is set.
        if (DefaultTweener == null)
        {
            return;
        }
        PlayShowAnimation();
    }

    public void SetPassUI()
    {
        PassNum.text = passId.ToString();
        StarBg.gameObject.SetActive(state > -1);
        Star1.SetActive(state > 0);
        Star2.SetActive(state > 1);
        Star3.SetActive(state > 2);

        image.color = state > -1 ? Color.white : Color.cyan;
        PassNum.color = state > -1 ? Color.white : Color.cyan;
        PassNumGradient.enabled = state > -1;
    }

}
