/*
 * Pairs one off-screen camera with the render texture it draws into, identified by a numeric id.
 * Init must run first, because it creates the camera and texture, and every camera property here
 * forwards to that camera. Using those properties before Init or after Destroy throws. SetParent
 * and SetCameraDefaultParam then place and configure the camera, and Destroy tears both down.
 */
using UnityEngine;

public class RenderTexObj
{
    private uint            mId;
    public uint pId
    {
        get{ return mId; }
        set{ mId = value; }
    }
    private RenderTexture   mRenderTexture;
    public RenderTexture pRenderTexture
    {
        get{ return mRenderTexture; }
        set{ mRenderTexture = value; }
    }
    private Camera          mCamera;
    public Camera pCamera
    {
        get{ return mCamera; }
        set{ mCamera = value; }
    }

    public CameraClearFlags pClearFlags
    {
        get{ return mCamera.clearFlags; }
        set{ mCamera.clearFlags = value; }
    }
    public Color pCameraColor
    {
        get{ return mCamera.backgroundColor; }
        set{ mCamera.backgroundColor = value; }
    }
    public int pCullingMask
    {
        get{ return mCamera.cullingMask; }
        set{ mCamera.cullingMask = value; }
    }

    public bool pCameraOrthographic
    {
        get{ return mCamera.orthographic; }
        set{ mCamera.orthographic = value; }
    }
    public float pCameraOrthographicSize
    {
        get{ return mCamera.orthographicSize; }
        set{ mCamera.orthographicSize = value; }
    }
    public float pCameraNear
    {
        get{ return mCamera.nearClipPlane; }
        set{ mCamera.nearClipPlane = value; }
    }
    public float pCameraFar
    {
        get{ return mCamera.farClipPlane; }
        set{ mCamera.farClipPlane = value; }
    }

    public Vector3 pCameraPosition
    {
        get{ return mCamera.transform.position; }
        set{ mCamera.transform.position = value; }
    }
    public Vector3 pCameraEulerAngles
    {
        get{ return mCamera.transform.eulerAngles; }
        set{ mCamera.transform.eulerAngles = value; }
    }

	private const string RENDER_CAMERA_NAME = "RenderCamera_{0}";

    public bool Init(int texWidth, int texHeight, uint id)
    {
        mId = id;
        GameObject goCamera = new GameObject(string.Format(RENDER_CAMERA_NAME, mId));
        mCamera = goCamera.AddComponent<Camera>();
        // Uses a 24-bit depth buffer with ARGB32 color. The camera targets the texture only when
        // Create succeeds; otherwise Init returns false and leaves the camera without a target.
        mRenderTexture = new RenderTexture(texWidth,texHeight, 24, RenderTextureFormat.ARGB32);
        if( mRenderTexture.Create() )
        {
            mRenderTexture.name = "RenderTexture_" + mId;
            mCamera.targetTexture = mRenderTexture;
            return true;
        }
        else return false;
    }

    public void SetParent(Transform parent)
    {
        // Passing false keeps the camera's local transform, which the next lines then set.
        mCamera.transform.SetParent(parent, false);
        mCamera.transform.localScale = Vector3.one;
        // Cameras are spaced 10 units apart along local x by id, so id 3 sits at x 30, apart from
        // the other cameras under the same parent.
        mCamera.transform.localPosition = new Vector3(mId * 10, 0, 0);
        mCamera.transform.localRotation = Quaternion.identity;
    }
    public void SetCameraDefaultParam()
    {
        mCamera.clearFlags = CameraClearFlags.SolidColor;
        // Clears to a solid color and renders only objects on layer 12.
        mCamera.cullingMask = 1 << 12;
    }

    public void Destroy()
    {
        // The null checks and the reset to null make a second Destroy call do nothing.
        if( null != mCamera )
        {
            mCamera.enabled = false;
            MonoBehaviour.DestroyImmediate( mCamera.gameObject );
            mCamera = null;
        }
        if( null != mRenderTexture )
        {
            mRenderTexture.Release();
            MonoBehaviour.DestroyImmediate( mRenderTexture );
            mRenderTexture = null;
        }
    }
}
