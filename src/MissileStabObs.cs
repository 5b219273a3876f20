/*
 * Flies a missile along the waypoints under ipath and returns it to the item pool when done.
 * TriggerDown shows a warning mark and plays the launch sound. GoPath then tweens the object on
 * the physics step, and OnFinish despawns it.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// 导弹砸落地面
/// </summary>
[ExecuteInEditMode]
public class MissileStabObs : TrapStabObsBase
{
	[SerializeField]
	public iTweenPath ipath;
	
	[SerializeField]
	public float time = 3.0f;
	
	[SerializeField]
	public Vector3 cameraDeltaPos = Vector3.zero;

	protected override bool OnInit()
	{
		mLogic = new ML_MissileObs();
		mLogic.AttachMonster(this);
		mLogic.Init();
		return true;
	}
	
	public void TriggerDown()
	{		
		GamePanel panel = GameStateManager.Instance.pCurrentGS.GetUIPage<GamePanel>();
		panel.CreateExclamation(transform.position);
		AudioManager.Instance.PlayAudio("item_missile", Camera.main.transform);
		
		// Waypoints come from ipath's children in sibling order, so four children give a
		// four-point path.
		Vector3[] pathPoints = new Vector3[ipath.transform.childCount];
		for(int i=0 ; i<ipath.transform.childCount; i++)
		{
			pathPoints[i] = ipath.transform.GetChild(i).position;
		}
		
        GoPath(pathPoints, time, Vector3.zero);
	}
	
	private void GoPath(Vector3[] pathPoints, float time, Vector3 cameraDeltaPos){		
		// Builds a Catmull-Rom path through the waypoints in full 3D, lasting time seconds (3 by
		// default) and advanced on fixed updates.
		transform.DOPath(pathPoints,time,PathType.CatmullRom,PathMode.Full3D,10,Color.red)
		.SetUpdate (UpdateType.Fixed)
		.OnComplete(OnFinish);
		// The tween sets no look-at, so the identity rotation set here is kept during the flight.
		transform.rotation = Quaternion.identity;
	}
	
	private void OnFinish()
	{
		SpawnPool pool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");
        // If no pool named ItemPool exists, the object stays where the path ended.
        if (null != pool)
		{
			pool.Despawn(transform);
		}
	}
}
