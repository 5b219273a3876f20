using UnityEngine;
using UGUI;
using UnityEngine.UI;

public class MiscUIAnimation
{
    public GameObject obscore;
    private int mId;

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
    public static void HPAnimationShow(GameObject WaveObject, Vector3 v3)
    {
        const int CONST_X_MAX = 1280;
        const int CONST_Y_MAX = 720;
        const int CONST_X_WIDTH = 53;
        const int CONST_Y_HEIGHT = 45;
        const int CONST_HEART_ROW = 6;
        const int OverCutNum = 15;
        int YTemp = GameData.Instance.CurHp >= CONST_HEART_ROW ? 40 + CONST_Y_HEIGHT : 40;

        var canvasScaler = GameObject.Find("Canvas").gameObject.GetComponent<CanvasScaler>();
        float canvasScaler_StandardWidth = canvasScaler.referenceResolution.x;
        float canvasScaler_StandardHeight = canvasScaler.referenceResolution.y;
        float scaleFactor = Screen.width / canvasScaler.referenceResolution.x * (1 - canvasScaler.matchWidthOrHeight)
                                + Screen.height / canvasScaler.referenceResolution.y * canvasScaler.matchWidthOrHeight;

        Vector2 screenXY = RectTransformUtility.WorldToScreenPoint(Camera.main, v3);

        Vector3 CurPos = new Vector3(screenXY.x / scaleFactor, screenXY.y / scaleFactor, 0);
        Vector3 NextPos = new Vector3(CurPos.x - CONST_X_WIDTH * (GameData.Instance.CurHp >= CONST_HEART_ROW ? GameData.Instance.CurHp - CONST_HEART_ROW : GameData.Instance.CurHp - 1) - OverCutNum,
                                 screenXY.y / scaleFactor - CONST_Y_MAX + YTemp, 0);

        UITweenPosition.Begin(WaveObject, 1.0f, NextPos, Vector3.zero, null);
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
        GameObject obcope;
        ResGameObject resGame = ObjectLoader.LoadGameObject(prefabObject, true);
        float gameDely = 10.0f;

        if (resGame != null)
        {
            obcope = GameObject.Instantiate(resGame.pPrefab) as GameObject;
            obcope.name = "BounsOB";
            obcope.SetActive(true);
            resGame.Destroy();

            obcope.transform.SetParent(parent);
            obcope.transform.localScale = Vector3.one;
            obcope.transform.localPosition = Vector3.zero;

            obcope.transform.localRotation = Quaternion.identity;
            Transform tf = obcope.transform.Find("BounsChild/BounsTxt");
            if (tf)
            {
                tf.GetComponent<Text>().text = "+" + score.ToString();

                UITweenPosition uitp = obcope.transform.Find("BounsChild").GetComponent<UITweenPosition>();
                if (uitp)
                {
                    gameDely = uitp.duration;
                }
            }
            GameObject.Destroy(obcope, gameDely);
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

        GameObject obcope;
        ResGameObject resGame = ObjectLoader.LoadGameObject(prefabObject, true);
        float gameDely = 3.0f;

        if (resGame != null)
        {
            obcope = GameObject.Instantiate(resGame.pPrefab) as GameObject;
            obcope.name = "ObScore";
            obcope.SetActive(true);
            resGame.Destroy();

            obcope.transform.position = tf.position;

            Transform titf = obcope.transform.Find("GameScore");
            if (titf)
            {
                titf.GetComponent<Text>().text = "+" + score.ToString();

                UITweenPosition uitp = titf.GetComponent<UITweenPosition>();
                if (uitp)
                {
                    gameDely = uitp.duration;
                }
            }
            GameObject.Destroy(obcope, gameDely);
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
        GameObject obcope;
        ResGameObject resGame = ObjectLoader.LoadGameObject(prefabObject, true);
        float gameDely = 3.0f;

        if (resGame != null)
        {
            obcope = GameObject.Instantiate(resGame.pPrefab) as GameObject;
            obcope.name = "ObScore";
            obcope.SetActive(true);
            resGame.Destroy();

            obcope.transform.position = tf.position;

            Transform titf = obcope.transform.Find("GameScore");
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
                    gameDely = uitp.duration;
                }
            }
            GameObject.Destroy(obcope, gameDely);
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
        int pos = Path.LastIndexOf('/');
        string nameResult = Path.Substring(pos + 1, Path.Length - pos - 1);

        GameObject obcope;
        ResGameObject resGame = ObjectLoader.LoadGameObject(Path, true);
        float gameDely = 2.0f;
        if (resGame != null)
        {
            obcope = GameObject.Instantiate(resGame.pPrefab) as GameObject;
            obcope.name = nameResult;
            obcope.SetActive(true);
            resGame.Destroy();

            obcope.transform.SetParent(tf);
            obcope.transform.localScale = v3;
            obcope.transform.localPosition = obcope.transform.position;

            Renderer[] comp = obcope.GetComponentsInChildren<Renderer>();
            if (comp != null && uiBoxBase != null)
            {
                foreach (var rendq in comp)
                {
                    rendq.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                    rendq.sortingOrder = uiBoxBase.pCanvas.sortingOrder;
                }
            }
            ParticleSystem gameComp = obcope.GetComponent<ParticleSystem>();
            if (gameComp)
            {
                gameDely = gameComp.duration;
            }
            GameObject.Destroy(obcope, gameDely);
        }
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="Path"></param>
    /// <param name="v3"></param>
    public ParticleSystem EffectPlay(Transform tf, string Path, Vector3 v3, UIBoxBase uiBoxBase = null, int ID = 0, bool loopFlag = false , bool canveSpe = false)
    {
        this.pId = ID;
        int pos = Path.LastIndexOf('/');
        string nameResult = Path.Substring(pos + 1, Path.Length - pos - 1);
        ResGameObject resGame = ObjectLoader.LoadGameObject(Path, true);
        float gameDely = 2.0f;
        if (resGame != null)
        {
            this.obscore = GameObject.Instantiate(resGame.pPrefab) as GameObject;
            this.obscore.name = nameResult;
            this.obscore.SetActive(true);
            resGame.Destroy();

            this.obscore.transform.SetParent(tf);
            this.obscore.transform.localScale = v3;
            this.obscore.transform.localPosition = this.obscore.transform.position;

            Renderer[] comp = this.obscore.GetComponentsInChildren<Renderer>();
            if (comp != null && uiBoxBase != null)
            {
                foreach (var rendq in comp)
                {
                    rendq.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                    if (!canveSpe)
                    {
                       
                        rendq.sortingOrder = uiBoxBase.pCanvas.sortingOrder;
                    }
                    else
                    {
                        rendq.sortingOrder = uiBoxBase.pCanvas.sortingOrder-1;
                    }
                }
            }
            ParticleSystem gameComp = this.obscore.GetComponent<ParticleSystem>();
            if (gameComp)
            {
                gameDely = gameComp.duration;
            }
            if (!loopFlag)
            {
                GameObject.Destroy(this.obscore, gameDely);
            }
            ParticleSystem ps = this.obscore.GetComponentInChildren<ParticleSystem>();
            if (ps)
            {
                return ps;
            }
        }
        return null;
    }

    #endregion
}
