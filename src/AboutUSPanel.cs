/*
 * Runs an about panel. OnCreate binds the Close button and caches text elements by their hierarchy
 * paths. Each OnShow decides whether the CP and Company rows appear, plays an open sound, and
 * writes the version and title. Closing plays a close sound and hides the panel.
 */
using UnityEngine;

public class AboutUSPanel : UIBoxBase
{
    private UIText GameName;
    private UIText Company;
    private UIText Telephone;
    private UIText Version;
    private UIText StateMents;
    
    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("Close").OnBindEventClick(ButtonClick);

        GameName = GetElement<UIText>("GameInfoList/GameName");
        Company = GetElement<UIText>("GameInfoList/Company");
        Telephone = GetElement<UIText>("GameInfoList/Telephone");
        Version = GetElement<UIText>("GameInfoList/Version");
        StateMents = GetElement<UIText>("StateMents");
    }
    protected override void OnShow()
    {
        base.OnShow();
		// Only a return value of exactly 1 shows the extra rows; any other value hides them.
		if(SingletonNoMono<SystemCaller>.Instance.AboutInfoSimple_Function() == 1)
		{
			ShowMore(true);
		}
		else
		{
			ShowMore(false);
		}
		AudioManager.Instance.PlayAudio ("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        ShowInfo();
    }
    /// <summary>
    /// 是否显示更多信息
    /// </summary>
    /// <param name="flag"></param>
    public void ShowMore(bool flag)
    {
        GetElement<UIText>("GameInfoList/CP").gameObject.SetActive(flag);
        GetElement<UIText>("GameInfoList/Company").gameObject.SetActive(flag);
    }
    public void ShowInfo()
    {
        Version.SetText(SoldaTroInterface.Instance.getVersionName());
        // The title is a fixed literal and is not looked up.
        GameName.SetText("功夫鸡之勇往直前");


    }
    public void ButtonClick(GameObject go)
    {
        // The sender's name is checked, so only an object named Close triggers the sound and Hide.
        if (go.name.Equals("Close"))
        {
			AudioManager.Instance.PlayAudio ("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
            Hide();
        }
    }

   

}
