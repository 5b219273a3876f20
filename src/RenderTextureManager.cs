/*
 * Keeps every camera and render texture pair in a list, handing out ids that start at 1 and grow
 * with each creation. UI pairs are parented under a root placed at (1000, 1000, 1000) and given
 * the default clear flags and layer. DestroyRenderObj and OnSystemDestroy tear pairs down.
 * Instance is created lazily under a lock.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderTextureManager : SystemBase
{
    private const string RENDERTEXTURE_ROOT = "RenderTextureRoot";
    private uint mIdCount = 0;
    private GameObject mRenderTextureRoot = null;

    private List<RenderTexObj> mRenderTexObjList = new List<RenderTexObj>();

    private static object mLock = new object();  
    private static RenderTextureManager mInstance = null;  
    public static RenderTextureManager Instance 
    {  
        get  
        {  
            lock(mLock)
            {  
                if(mInstance == null)
                {  
                    mInstance = new RenderTextureManager();
                }
                return mInstance;  
            }  
        }  
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        if( null == mRenderTextureRoot )
        {
            mRenderTextureRoot = new GameObject(RENDERTEXTURE_ROOT);
            mRenderTextureRoot.transform.position = new Vector3(1000, 1000, 1000);
            // The root survives scene loads, so its cameras outlive the scene that created them.
            MonoBehaviour.DontDestroyOnLoad(mRenderTextureRoot);
        }
    }

    public RenderTexObj CreateRenderTexObjectForUI(int width, int height)
    {
        RenderTexObj rTextureObj = new RenderTexObj();
        rTextureObj.Init(width, height, ++mIdCount);
        // Creates the root if OnSystemInit has not run yet.
        if( null == mRenderTextureRoot )
        {
            mRenderTextureRoot = new GameObject(RENDERTEXTURE_ROOT);
            mRenderTextureRoot.transform.position = new Vector3(1000, 1000, 1000);
        }
        rTextureObj.SetParent(mRenderTextureRoot.transform);
        rTextureObj.SetCameraDefaultParam();
        mRenderTexObjList.Add(rTextureObj);
        return rTextureObj;
    }

    public RenderTexObj CreateRenderTexObject(int width, int height)
    {
        // Unlike the UI variant, this camera stays unparented and keeps Unity's default settings.
        RenderTexObj rTextureObj = new RenderTexObj();
        rTextureObj.Init(width, height, ++mIdCount);
        mRenderTexObjList.Add(rTextureObj);
        return rTextureObj;
    }

    public void DestroyRenderObj(uint id)
    {
        for( int i = 0; i < mRenderTexObjList.Count; ++i )
        {
            // Ids are never reused, so at most one entry matches.
            if( mRenderTexObjList[i].pId == id )
            {
                mRenderTexObjList[i].Destroy();
                mRenderTexObjList.RemoveAt(i);
            }
        }
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        for( int i = 0; i < mRenderTexObjList.Count; ++i )
        {
            mRenderTexObjList[i].Destroy();
        }
        mRenderTexObjList.Clear();
    }
}
