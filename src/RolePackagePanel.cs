/*
 * A pack panel that pauses the game when it is shown inside the GameScreen scene. Otherwise it
 * only passes its lifecycle calls to UIBoxBase, and its fields, Update and SetStateData hold no
 * logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class RolePackagePanel : UIBoxBase
{
    private float buyTime;

    private bool sureClick;

    private int id;
    protected override void OnCreate()
    {
        base.OnCreate();
    }
    protected override void OnShow()
    {
        base.OnShow();
        // The pause applies only in GameScreen, where a game is running.
        if (UnityEngine.Application.loadedLevelName == "GameScreen")
        {
            GameSceneManager.Instance.GameStop();
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    // Update is called once per frame
    void Update()
    {


    }
    ///外部传参
    public override void SetStateData(object data, UIBoxBase box = null)
    {

    }
}
