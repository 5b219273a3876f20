/*
 * Shows character models inside a RawImage. Init gets a perspective render camera and a texture
 * the size of the image from RenderTextureManager, then puts the texture on the image. AddIdle
 * loads character prefabs and places them under a root in front of that camera. ReleaseSourse
 * hands the camera and texture back for destruction. ClearIdles needs the camera to exist first,
 * because the root is parented to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;


public class RenderIdleUnit : MonoBehaviour 
{
	private const string IDLE_PATH = "Prefabs/Characters/{0}";
	private RawImage						rImg;
	public RenderTexObj					pRenderTexObj{get;set;}
	public RenderTexture				pTexture{get;set;}
	public Transform IdleRoot;
	private Transform					camRoot;
	private Transform					IdleTrans;
	public RenderIdleUnit(RawImage rImg)
	{
		this.rImg = rImg;
		Init ();
	}
	public void Init()
	{
		int width = (int)rImg.rectTransform.rect.width;
		int height = (int)rImg.rectTransform.rect.height;
		pRenderTexObj = RenderTextureManager.Instance.CreateRenderTexObjectForUI(width, height);
		pRenderTexObj.pCameraOrthographic = false;
		pRenderTexObj.pCamera.fieldOfView = 20;
		rImg.texture = pRenderTexObj.pRenderTexture;
		camRoot = pRenderTexObj.pCamera.transform;
		pTexture = pRenderTexObj.pRenderTexture;
		ClearIdles ();
	}
	
	public void ClearIdles(float idleYoffset = -1.15f)
	{
		if(IdleRoot != null)
			GameObject.Destroy(IdleRoot.gameObject);
		IdleRoot = new GameObject("Idles").transform;
		IdleRoot.SetParent(camRoot);
		// The root sits 4 units in front of the camera and, by default, 1.15 units below its
		// center.
		IdleRoot.localPosition = new Vector3(0f, idleYoffset, 4f);
		IdleRoot.localRotation = Quaternion.identity;
	}

	public Animator AddIdle(int id,Vector3 posFix)
	{
		StringBuilder sb=new StringBuilder ();
		// Three ids map to named prefabs; any other id is used as the prefab name, so id 12 loads
		// "Prefabs/Characters/12".
		if(id==60001){
			sb.AppendFormat(IDLE_PATH,"ProfessorEyebrow");
		}else if(id==60002){
			sb.AppendFormat(IDLE_PATH,"OlderDuck");
		}else if(id==60003){
			sb.AppendFormat(IDLE_PATH,"KingOfEvil");		
		}else{
			sb.AppendFormat(IDLE_PATH,id.ToString());
		}
		
		ResGameObject resGo = ObjectLoader.LoadGameObject(sb.ToString(), true);
		GameObject idle = null;
		if (resGo != null)
		{
			idle = GameObject.Instantiate(resGo.pPrefab);
			if(null!=idle)
			{
				idle.name = id.ToString();
			}
			resGo.Destroy();
		}
		else
		{
			return null;
		}
	   
		idle.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		idle.transform.SetParent(IdleRoot);
		idle.transform.localPosition = posFix;
		
		// Null if the prefab has no Animator.
		return idle.GetComponent<Animator>();
	}

	public void ReleaseSourse()
	{
		RenderTextureManager.Instance.DestroyRenderObj(pRenderTexObj.pId);
	}
}
