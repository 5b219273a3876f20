/*
 * Spawns short-lived UI effects: a heart tween toward the HP display, floating score and bonus
 * labels, and particle effects. Each spawner follows the same steps. It loads a prefab through
 * ObjectLoader, instantiates it, releases the loaded resource, places the clone, and schedules
 * destruction after the tween or particle duration, or after a fixed fallback when no such
 * component is found. EffectPlay, the one instance method, also keeps the spawned object and an ID
 * so callers can manage looping effects.
 */
using UnityEngine;
using UGUI;
using UnityEngine.UI;

public class MiscUIAnimation
{
    /// <summary>
    /// Object spawned by the last EffectPlay call. When loopFlag is true it is not auto-destroyed,
    /// so the caller owns its removal.
    /// </summary>
    public GameObject effectObject;
    private int mId;

    /// <summary>
    /// Holds the ID that EffectPlay was given.
    /// </summary>
    public int pId
    {
        set
        {
            this.mId = value;
        }
        get
        {
            return mId;
        }
    }

    //血量显示
    public static void HPAnimationShow(GameObject heartObject, Vector3 v3)
    {
        // Hearts sit in rows of 6, each 53 units wide, with the second row 45 units lower.
        const int CONST_X_MAX = GameParam.DEFAULT_SCREEN_WIDTH;
        const int CONST_Y_MAX = GameParam.DEFAULT_SCREEN_HEIGHT;
        const int CONST_X_WIDTH = 53;
        const int CONST_Y_HEIGHT = 45;
        const int CONST_HEART_ROW = 6;
        const int OverCutNum = 15;
        // For example, CurHp 8 gives 40 + 45 = 85, while CurHp 3 gives 40.
        int YTemp = GameData.Instance.CurHp >= CONST_HEART_ROW ? 40 + CONST_Y_HEIGHT : 40;

        var canvasScaler = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
        // Blends the width and height ratios by matchWidthOrHeight. For example, a 1920x1080
        // screen over a 960x540 reference with match 0.5 gives 2 × 0.5 + 2 × 0.5 = 2, so screen
        // coordinates are halved.
        float scaleFactor = Screen.width / canvasScaler.referenceResolution.x * (1 - canvasScaler.matchWidthOrHeight)
                                + Screen.height / canvasScaler.referenceResolution.y * canvasScaler.matchWidthOrHeight;

        Vector2 screenXY = RectTransformUtility.WorldToScreenPoint(Camera.main, v3);

        Vector3 CurPos = new Vector3(screenXY.x / scaleFactor, screenXY.y / scaleFactor, 0);
        // The x offset counts hearts along the current row. CurHp 3 gives 53 × 2 + 15 = 121 units
        // left, and CurHp 8 gives 53 × (8 − 6) + 15 = 121 as well.
        Vector3 NextPos = new Vector3(CurPos.x - CONST_X_WIDTH * (GameData.Instance.CurHp >= CONST_HEART_ROW ? GameData.Instance.CurHp - CONST_HEART_ROW : GameData.Instance.CurHp - 1) - OverCutNum,
                                 screenXY.y / scaleFactor - CONST_Y_MAX + YTemp, 0);

        UITweenPosition.Begin(heartObject, 1.0f, NextPos, Vector3.zero, null);
    }
    /// <summary>
    /// 金币特效
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="score"></param>
    /// <param name="prefabObject"></param>
    public static void BounsFontShow(Transform parent, int score = 5, string prefabObject = null)
    {
        AudioManager.Instance.PlayAudio("item_bouns", DataCenter.Instance.PlayerData.UICameraTrans);
        GameObject clone;
        ResGameObject resGame = ObjectLoader.LoadGameObject(prefabObject, true);
        // Used as the lifetime when no tween is found on BounsChild.
        float destroyDelay = 10.0f;

        if (resGame != null)
        {
            clone = GameObject.Instantiate(resGame.pPrefab);
            clone.name = "BounsOB";
            clone.SetActive(true);
            // The clone is already instantiated, so releasing the loaded resource does not remove
            // it.
            resGame.Destroy();

            clone.transform.SetParent(parent);
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;

            clone.transform.localRotation = Quaternion.identity;
            Transform tf = clone.transform.Find("BounsChild/BounsTxt");
            if (tf)
            {
                // The tween on BounsChild sets the clone's lifetime, but it is only looked up when
                // the text node exists.
                tf.GetComponent<Text>().text = "+" + score.ToString();

                UITweenPosition uitp = clone.transform.Find("BounsChild").GetComponent<UITweenPosition>();
                if (uitp)
                {
                    destroyDelay = uitp.duration;
                }
            }
            GameObject.Destroy(clone, destroyDelay);
        }
    }
    /// <summary>
    /// 播放积分特效
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="score"></param>
    /// <param name="prefabObject"></param>
    public static void UpdateScoreShow(Transform tf, int score = 0, string prefabObject = null)
    {

        GameObject clone;
        ResGameObject resGame = ObjectLoader.LoadGameObject(prefabObject, true);
        float destroyDelay = 3.0f;

        if (resGame != null)
        {
            clone = GameObject.Instantiate(resGame.pPrefab);
            clone.name = "ObScore";
            clone.SetActive(true);
            resGame.Destroy();

            clone.transform.position = tf.position;

            Transform titf = clone.transform.Find("GameScore");
            if (titf)
            {
                titf.GetComponent<Text>().text = "+" + score.ToString();

                UITweenPosition uitp = titf.GetComponent<UITweenPosition>();
                if (uitp)
                {
                    destroyDelay = uitp.duration;
                }
            }
            GameObject.Destroy(clone, destroyDelay);
        }
    }
    /// <summary>
    /// 积分特效
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="addorsub"></param>
    /// <param name="prefabObject"></param>
    public static void DowndateScoreShow(Transform tf, bool addorsub, string prefabObject = null)
    {
        GameObject clone;
        ResGameObject resGame = ObjectLoader.LoadGameObject(prefabObject, true);
        float destroyDelay = 3.0f;

        if (resGame != null)
        {
            clone = GameObject.Instantiate(resGame.pPrefab);
            clone.name = "ObScore";
            clone.SetActive(true);
            resGame.Destroy();

            clone.transform.position = tf.position;

            Transform titf = clone.transform.Find("GameScore");
            if (titf)
            {
                if (addorsub)
                {
                    titf.GetComponent<Text>().text = "-1";
                    titf.GetComponent<Text>().color = Color.red;
                }
                else
                {
                    titf.GetComponent<Text>().text = "+1";
                    titf.GetComponent<Text>().color = Color.green;
                }

                UITweenPosition uitp = titf.GetComponent<UITweenPosition>();
                if (uitp)
                {
                    destroyDelay = uitp.duration;
                }
            }
            GameObject.Destroy(clone, destroyDelay);
        }
    }

    #region New
    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="Path"></param>
    /// <param name="v3"></param>
    public static void EffectStaticPlay(Transform tf, string Path, Vector3 v3, UIBoxBase uiBoxBase = null)
    {
        // The effect is named after the last path segment. "Fx/Hit/Spark" gives "Spark", and a
        // path with no slash gives pos -1 and keeps the whole string.
        int pos = Path.LastIndexOf('/');
        string nameResult = Path.Substring(pos + 1, Path.Length - pos - 1);

        GameObject clone;
        ResGameObject resGame = ObjectLoader.LoadGameObject(Path, true);
        float destroyDelay = 2.0f;
        if (resGame != null)
        {
            clone = GameObject.Instantiate(resGame.pPrefab);
            clone.name = nameResult;
            clone.SetActive(true);
            resGame.Destroy();

            clone.transform.SetParent(tf);
            clone.transform.localScale = v3;
            clone.transform.localPosition = clone.transform.position;

            Renderer[] comp = clone.GetComponentsInChildren<Renderer>();
            // Puts every renderer on the canvas's sorting layer and order, so the effect draws at
            // the box's canvas level.
            if (comp != null && uiBoxBase != null)
            {
                foreach (var rendq in comp)
                {
                    rendq.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                    rendq.sortingOrder = uiBoxBase.pCanvas.sortingOrder;
                }
            }
            ParticleSystem gameComp = clone.GetComponent<ParticleSystem>();
            if (gameComp)
            {
                // Uses the root ParticleSystem's duration. Child systems do not change the
                // lifetime.
                destroyDelay = gameComp.duration;
            }
            GameObject.Destroy(clone, destroyDelay);
        }
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="Path"></param>
    /// <param name="v3"></param>
    public ParticleSystem EffectPlay(Transform tf, string Path, Vector3 v3, UIBoxBase uiBoxBase = null, int ID = 0, bool loopFlag = false , bool belowCanvas = false)
    {
        this.pId = ID;
        int pos = Path.LastIndexOf('/');
        string nameResult = Path.Substring(pos + 1, Path.Length - pos - 1);
        ResGameObject resGame = ObjectLoader.LoadGameObject(Path, true);
        float destroyDelay = 2.0f;
        if (resGame != null)
        {
            this.effectObject = GameObject.Instantiate(resGame.pPrefab);
            this.effectObject.name = nameResult;
            this.effectObject.SetActive(true);
            resGame.Destroy();

            this.effectObject.transform.SetParent(tf);
            this.effectObject.transform.localScale = v3;
            this.effectObject.transform.localPosition = this.effectObject.transform.position;

            Renderer[] comp = this.effectObject.GetComponentsInChildren<Renderer>();
            if (comp != null && uiBoxBase != null)
            {
                foreach (var rendq in comp)
                {
                    rendq.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                    if (!belowCanvas)
                    {
                       
                        rendq.sortingOrder = uiBoxBase.pCanvas.sortingOrder;
                    }
                    else
                    {
                        rendq.sortingOrder = uiBoxBase.pCanvas.sortingOrder-1;
                    }
                }
            }
            ParticleSystem gameComp = this.effectObject.GetComponent<ParticleSystem>();
            if (gameComp)
            {
                destroyDelay = gameComp.duration;
            }
            // Looping effects are kept alive, and effectObject stays the caller's handle for
            // destroying them.
            if (!loopFlag)
            {
                GameObject.Destroy(this.effectObject, destroyDelay);
            }
            // Returns the first ParticleSystem on the object or its children. It returns null when
            // the load failed or none exists.
            ParticleSystem ps = this.effectObject.GetComponentInChildren<ParticleSystem>();
            if (ps)
            {
                return ps;
            }
        }
        return null;
    }

    #endregion
}
