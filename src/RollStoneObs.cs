/*
 * Rolls a stone down the waypoints under ipath and loops its rolling sound until the path ends or
 * the stone is struck, then despawns it to the item pool. A hit plays the break effect and stops
 * the sound. If the runner is invincible when the hit effect plays, the stone is removed at once.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 石头滚落
/// </summary>
[ExecuteInEditMode]
public class RollStoneObs : TrapStabObsBase
{
	[SerializeField]
	public iTweenPath ipath;
	
	[SerializeField]
	public float time = 2.5f;
	
	[SerializeField]
	public Vector3 cameraDeltaPos = Vector3.zero;
	

	
	protected override bool OnInit()
	{
		mLogic = new ML_RollStoneObs();
		mLogic.AttachMonster(this);
		mLogic.Init();
		return true;
	}
	
	public override void PlayHittedEffect()
	{
		base.PlayHittedEffect();
		// Only an invincible runner breaks the stone on contact; otherwise just the base effect
		// runs.
		if(SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
		{
			SpawnManager.Instance.DespawnItem(this.transform);
			MonoSingleton<EffectManager>.Instance.PlayEffect(transform.position,"40040",false,false);
		}
	}
	
	public override bool BeAttack(int hpDecrease, float hitBack = 0)
    {
        // The caller's hitBack is replaced by a knock-back of 8, and true is returned whatever the
        // base returns.
        base.BeAttack(hpDecrease, 8f);
		
		AudioManager.Instance.StopAudio("item_rock");
		MonoSingleton<EffectManager>.Instance.PlayEffect(transform.position,"40040",false,false);
		return true;
    }
	
	public void TriggerDown()
	{
		Vector3[] pathPoints = new Vector3[ipath.transform.childCount];
		for(int i=0 ; i<ipath.transform.childCount; i++)
		{
			pathPoints[i] = ipath.transform.GetChild(i).position;
		}

        GoPath(pathPoints, time, Vector3.zero);
	}
	
	private void GoPath(Vector3[] pathPoints, float time, Vector3 cameraDeltaPos){		
        // Keeps only the x part of the runner-to-stone offset, so after normalizing it is (1,0,0),
        // (-1,0,0), or zero when both share the same x.
        Vector3 forward = transform.position - SingletonNoMono<RoleService>.Instance.GetRunningRole().transform.position;
        forward.y = forward.z = 0;
        forward.Normalize();
		// The looping sound plays until OnFinish or BeAttack stops it by name.
		AudioManager.Instance.PlayAudio("item_rock",Camera.main.transform,true);
		transform.DOPath(pathPoints,time,PathType.CatmullRom,PathMode.Full3D,10,Color.red).SetLookAt(0.0f,forward)
		.SetUpdate(UpdateType.Fixed)
		.OnComplete(OnFinish);
	}
	
	private void OnFinish()
	{
		AudioManager.Instance.StopAudio("item_rock");

		PathologicalGames.SpawnPool pool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");
        if (null != pool)
		{
			pool.Despawn(transform);
		}		
	}
}
