/*
 * Rolls a wooden box along the ipath waypoints with a looping sound, which stops when the box is
 * struck or when the path finishes and the box returns to ItemPool.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 木箱滚落
/// </summary>
[ExecuteInEditMode]
public class RollWoodObs : TrapStabObsBase
{
	[SerializeField]
	public iTweenPath ipath;
	
	[SerializeField]
	public float time = 2.5f;
	
	[SerializeField]
	public Vector3 cameraDeltaPos = Vector3.zero;

	protected override bool OnInit()
	{
		mLogic = new ML_RollWoodObs();
		mLogic.AttachMonster(this);
		mLogic.Init();
		return true;
	}
	
	public override bool BeAttack(int hpDecrease, float hitBack = 0)
    {
        // Knock-back is always 8 whatever hitBack is, and the return value is always true.
        base.BeAttack(hpDecrease, 8f);
		
		AudioManager.Instance.StopAudio("item_wood");
		MonoSingleton<EffectManager>.Instance.PlayEffect(transform.position,"40014",false,false);
		return true;
    }
	
	public void TriggerDown()
	{
		Vector3[] pathPoints = new Vector3[ipath.transform.childCount];
		for(int i=0 ; i<ipath.transform.childCount; i++)
		{
			pathPoints[i] = ipath.transform.GetChild(i).position;
		}
		// Started before the tween, so the loop plays from the first step.
		AudioManager.Instance.PlayAudio("item_wood",Camera.main.transform,true);

        GoPath(pathPoints, time, Vector3.zero);
	}
	
	private void GoPath(Vector3[] pathPoints, float time, Vector3 cameraDeltaPos){		
		// A look-ahead of 0.01 turns the box along the path as it moves, on fixed updates.
		transform.DOPath(pathPoints,time,PathType.CatmullRom,PathMode.Full3D,10,Color.red).SetUpdate(UpdateType.Fixed).SetLookAt(0.01f).OnComplete(OnFinish);

		transform.localRotation = Quaternion.Euler(0,0,0);
	}
	
	private void OnFinish()
	{
		// Stops the loop before despawning, whether or not the pool is found.
		AudioManager.Instance.StopAudio("item_wood");
		
		PathologicalGames.SpawnPool pool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");
        if (null != pool)
		{
			pool.Despawn(transform);
		}		
	}
}
