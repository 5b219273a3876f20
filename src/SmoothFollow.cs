/*
 * The run's camera: it follows the role (GameData.Player) at a fixed offset, can be held still
 * and let go again, shakes on a strong hit and backs away while a dash buff runs.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Vector3 offset = new Vector3(4f, 3f, -14f);
    public float zoomOutDistance = 4f;

    private bool mIsMoving = true;
    private bool mIsZoomOut;
    private float mShakeTime;

    public void Shake()
    {
        mShakeTime = 0.2f;
    }

    public void StopCameraMove()
    {
        mIsMoving = false;
    }

    public void RestartCameraMove()
    {
        mIsMoving = true;
    }

    public void ZoomOut(bool zoomOut)
    {
        mIsZoomOut = zoomOut;
    }

    void LateUpdate()
    {
        Transform target = GameData.Instance.Player;
        if (!mIsMoving || target == null)
        {
            return;
        }
        Vector3 pos = target.position + offset;
        if (mIsZoomOut)
        {
            pos.z -= zoomOutDistance;
        }
        if (mShakeTime > 0f)
        {
            mShakeTime -= Time.deltaTime;
            pos += new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), 0f);
        }
        transform.position = pos;
    }
}
