/*
 * Renders a shadow texture centred on a character and projects it onto the scene behind that
 * character. CreateShadow gets a 512x512 offscreen camera from RenderTextureManager and configures
 * it. It then adds a Projector and a RenderShadowBehaviour to that camera's GameObject, so the
 * setup steps must run in that order. Each LateUpdate aims and sizes both the camera and the
 * projector at the target and gives the projector the camera's texture. After the camera renders,
 * the behaviour calls OnPostRender, which tints that texture with a full-screen quad. Destroy sets
 * a flag that stops both per-frame paths.
 */
using UnityEngine;

public class RenderShadow
{
    private RenderTexObj mRenderObject;
    private GameObject mGameObject;
    private Projector mProjector;
    private GameObject mTargetObject;
    /// <summary>
    /// How far the projector reaches past the target's depth; CreateShadow replaces it with
    /// shadowDistance.
    /// </summary>
    private float mCastingDistance = 50;
    private RenderShadowBehaviour mBehaviour;
    private bool mDestroy = false;
    /// <summary>
    /// Grey level written to every channel of the shadow material's colour, e.g. 0.3 gives
    /// Color(0.3, 0.3, 0.3, 0.3).
    /// </summary>
    private float mLightness = 0.3f;
    private int mTextureSize = 1024; 

    private Material mShadowMaterial = null;
    private Material pShadowMaterial
    {
        get
        {
            // Created on first use and reused afterwards; HideAndDontSave keeps it out of the
            // hierarchy and out of saved scenes.
            if( mShadowMaterial == null )
            {
                mShadowMaterial = new Material( Shader.Find("Custom/MakeShadow") );
				mShadowMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return mShadowMaterial;
        }
    }

    private Material mProjectorMaterial = null;
    private Material pProjectorMaterial
    {
        get
        {
            if (mProjectorMaterial == null)
            {
                mProjectorMaterial = new Material(Shader.Find("Projector/Multiply"));
                mProjectorMaterial.hideFlags = HideFlags.HideAndDontSave;
		    }
            return mProjectorMaterial;
        }
    }

    public void CreateShadow(float shadowDistance, float lightness, Transform cameraT)
    {     
        mCastingDistance = shadowDistance;
        mLightness = lightness;

        mRenderObject = RenderTextureManager.Instance.CreateRenderTexObject( 512, 512 );
        // On failure nothing else is set up, so mGameObject, mProjector and mBehaviour stay null.
        if( mRenderObject == null )
        {
            Debug.LogError( "Create Render Shadow Failed!!!!!" );
            return;
        }

        // InitCamera must come first because it stores the camera GameObject that InitProjector
        // and InitBehaviour add components to; with a null cameraT both of them return without
        // doing anything.
        InitCamera( cameraT );
        InitProjector();
        InitBehaviour();
    }

    public void SetTargetObject( GameObject go )
    {
        // Requires a successful CreateShadow, since it dereferences mRenderObject. Parenting the
        // render camera to the target at a fixed local offset makes the camera follow the
        // character.
        mTargetObject = go;
        mRenderObject.pCamera.transform.SetParent(go.transform);
        mRenderObject.pCamera.transform.localPosition = new Vector3(0, 14, 9);
    }

    public void OnPostRender()
    {
        if( mDestroy )
            return;

        pShadowMaterial.color = new Color(mLightness,mLightness,mLightness,mLightness);
        //Create a screen sized quad for drawing the shadows
        GL.PushMatrix();
	    GL.LoadOrtho();
        // Draws one quad per material pass; GL.LoadOrtho maps 0..1 onto the whole viewport, so
        // each quad covers the camera's entire output.
        for (int j = 0; j < pShadowMaterial.passCount; j++)
        {
            pShadowMaterial.SetPass(j);
            GL.Begin(GL.QUADS);
		    GL.TexCoord2(0, 0);
            GL.Vertex3 (0, 0, -99.99f);
            GL.TexCoord2(1, 0);
            GL.Vertex3 (1, 0, -99.99f);
            GL.TexCoord2(1, 1);
            GL.Vertex3 (1, 1, -99.99f);
            GL.TexCoord2(0, 1);
            GL.Vertex3 (0, 1, -99.99f);
	        GL.End();
        }
	    GL.PopMatrix();
    }

    public void Destroy()
    {
        // The flag is set first so that LateUpdate and OnPostRender return early from now on;
        // clearing the behaviour's reference stops it from calling back.
        mDestroy = true;
        if( null != mBehaviour )
        {
            mBehaviour.SetRenderShadow( null );
        }
        mBehaviour = null;

        if( mRenderObject != null )
            RenderTextureManager.Instance.DestroyRenderObj( mRenderObject.pId );
        mRenderObject = null;
    }

    private void InitBehaviour()
    {
        if( null == mGameObject )
            return;

        mBehaviour = mGameObject.AddComponent<RenderShadowBehaviour>();
        if ( null != mBehaviour )
        {
            mBehaviour.SetRenderShadow( this );
        }
    }

    private void InitProjector()
    {
        if( null == mGameObject )
            return;

        mProjector = mGameObject.AddComponent<Projector>();
        if( null == mProjector )
            return;

        mProjector.orthographic = true;
        // The mask built by LayerHelper from layer 13 becomes the set of layers the projector
        // skips.
        mProjector.ignoreLayers = LayerHelper.CreateInclusiveMask(13);
        mProjector.material = pProjectorMaterial;
    }

    private void InitCamera( Transform cameraT )
    {
        if( mRenderObject == null || null == cameraT )
            return;

        // Only layer 12 is drawn into the texture, over a solid white background.
        mRenderObject.pClearFlags = CameraClearFlags.SolidColor;
        mRenderObject.pCameraColor = Color.white;
        mRenderObject.pCullingMask = 1 << (int)LayerMaskDef.RoleLayer;
        mRenderObject.pCameraOrthographic = true;

        mGameObject = mRenderObject.pCamera.gameObject;

        mRenderObject.pCameraPosition = cameraT.position;
        mRenderObject.pCameraEulerAngles = cameraT.eulerAngles;
    }

    /// <summary>
    /// RenderShadow is not a MonoBehaviour, so Unity never calls this itself; it runs only when its
    /// owner invokes it each frame.
    /// </summary>
    public void LateUpdate()
    {
        if( mDestroy )
            return;

        OrientToEncloseTarget();
    }

    private void OrientToEncloseTarget()
    {
        if( null == mTargetObject )
            return;

        Vector3 targetPosition = mTargetObject.transform.position;
        // A fixed radius of 5 enlarged by 5% gives 5.25 world units, used as the orthographic
        // half-size of both the camera and the projector.
        float targetRadius = 5f;
        targetRadius *= 1.05f;
        float distance = ( targetPosition - mRenderObject.pCameraPosition ).magnitude;
        
        mRenderObject.pCamera.transform.LookAt( targetPosition );

        mRenderObject.pCameraOrthographicSize = targetRadius;
        // The clip planes bracket the target's depth by the radius; at a distance of 16.64 the
        // camera sees from 11.39 to 21.89.
        mRenderObject.pCameraNear = distance - targetRadius;
        mRenderObject.pCameraFar = distance + targetRadius;

        mProjector.orthographicSize = targetRadius;
        // The projector sits on the camera's GameObject and so shares its orientation. Because it
        // starts at the target's depth, it casts only onto surfaces behind the target, e.g. from
        // 16.64 to 66.64 with a casting distance of 50.
        mProjector.nearClipPlane = distance;
        mProjector.farClipPlane = distance + mCastingDistance;
        // The texture is bound again every frame on the shared projector material.
        mProjector.material.SetTexture("_ShadowTex", mRenderObject.pRenderTexture);
    }
}

/// <summary>
/// Sits on the shadow camera so that Unity's OnPostRender for that camera reaches the RenderShadow;
/// Destroy sets the reference to null, which turns this into a no-op.
/// </summary>
public class RenderShadowBehaviour : MonoBehaviour 
{
    RenderShadow mRenderShadow;

    public void SetRenderShadow( RenderShadow rs )
    {
        mRenderShadow = rs;
    }

    public void OnPostRender() {
        if( mRenderShadow == null )
            return;

        mRenderShadow.OnPostRender();
    }
}
