/*
 * Runs the scene-switch curtain: its children tween in to cover the screen and tween back out to
 * reveal it. PlayCloseAnimation puts one random egg sprite on every child from index 2 on and
 * plays each child's UITweenPosition forward. PlayOpenAnimation plays the tweens in reverse.
 * isAnimationPlay is set by both play methods and cleared by AnimationEnd, which also resumes the
 * game. With isAutoClose, Invoke by method name schedules the reveal and then the deactivation.
 */
using DG.Tweening;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class LoadingCanvas : MonoBehaviour
{
    public Sprite[] EggsSprtie; //随机蛋的图片
    private Transform AnimationTransform;
    private bool isAnimationPlay;
    private GameObject LoadingImage;

    private void Awake()
    {
        AnimationTransform = transform.FindChild("Animation");
        LoadingImage = transform.FindChild("loading").gameObject;
    }

    private void Start()
    {
        isAnimationPlay = false;
        LoadingImage.SetActive(true);
    }

    public bool GetAnimationPlay()
    {
        return isAnimationPlay;
    }


    public void AnimationEnd()
    {
        GameSceneManager.Instance.GameContinue();
        isAnimationPlay = false;
    }

    public void PlayCloseAnimation(bool isAutoClose = false)
    {
        LoadingImage.SetActive(true);
        AudioManager.Instance.PlayAudio("UI_sceneswitch", DataCenter.Instance.PlayerData.UICameraTrans);
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can be
        // picked; the array must not be empty.
        var randomSprite = EggsSprtie[Random.Range(0, EggsSprtie.Length)];
        gameObject.SetActive(true);
        isAnimationPlay = true;
        // Children 0 and 1 keep their own sprites.
        for (var i = 2; i < AnimationTransform.childCount; i++)
        {
            AnimationTransform.GetChild(i).GetComponent<Image>().sprite = randomSprite;
        }

        foreach (Transform childTrans in AnimationTransform)
        {
            childTrans.GetComponent<UITweenPosition>().PlayForward();
        }

        if (isAutoClose)
        {
            // The reveal starts at 1 second and the object turns off at 1.2 seconds, leaving 0.2
            // seconds for the reverse tween.
            Invoke("PlayOpenAnimation", 1);
            Invoke("CloseAnimation", 1.2f);
        }
    }

    public void PlayOpenAnimation()
    {
        isAnimationPlay = true;
        LoadingImage.SetActive(false);
        foreach (Transform childTrans in AnimationTransform)
        {
            childTrans.GetComponent<UITweenPosition>().PlayReverse();
        }
    }

    public void DestroyAnimation()
    {
        // The same 0.2 second delay lets a reverse tween play before the object turns off.
        Invoke("CloseAnimation", 0.2f);
    }

    public void CloseAnimation()
    {
        gameObject.SetActive(false);
    }
}
