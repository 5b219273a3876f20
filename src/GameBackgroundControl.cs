/*
 * The far background of a run: a view loaded by name (Prefabs/GameScene/Background/<name>)
 * that keeps level with the camera as it moves on.
 */
using UnityEngine;

public class GameBackgroundControl
{
    private const string BACKGROUND_PATH = "Prefabs/GameScene/Background/{0}";

    private GameObject mBackground;

    public void Init()
    {
        Destroy();
    }

    public void CreateBackground(string name)
    {
        Destroy();
        ResGameObject res = ObjectLoader.LoadGameObject(string.Format(BACKGROUND_PATH, name));
        if (res != null)
        {
            mBackground = Object.Instantiate(res.pPrefab);
            res.Destroy();
        }
    }

    public void LateUpdate(float deltaTime)
    {
        Camera cam = Camera.main;
        if (mBackground != null && cam != null)
        {
            Vector3 pos = mBackground.transform.position;
            pos.x = cam.transform.position.x;
            mBackground.transform.position = pos;
        }
    }

    public void Destroy()
    {
        if (mBackground != null)
        {
            Object.Destroy(mBackground);
            mBackground = null;
        }
    }
}
