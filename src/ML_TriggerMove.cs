/*
 * Drives a walking monster that stands still until the runner comes within range and then walks
 * along its local x axis. OnLogicInit reads speed and trigger distance from the monster data,
 * loads normal, walk and injury materials, and applies the normal one. OnLogicFixedUpdate does the
 * range check and the movement. OnInjury halts the monster and shows the injury material. On death
 * it awards the kill score and, after 0.8 seconds, despawns into the item pool; OnRecycleObject
 * then restores the normal material, the Attack state and the standing wait for reuse. Its body is kinematic only
 * once a role has touched it.
 */
using System.Collections;
using UnityEngine;

public class ML_TriggerMove : ObstacleLogic
{
	protected MeshRenderer mRenderer;
	protected ResMaterial NormalMaterial;
	protected ResMaterial WalkMaterial;
	protected ResMaterial InjuryMaterial;

	protected float mSpeed;
	protected RaycastHit mHit;
	protected float mDistance = 15;
	protected bool mIsStand = true;

	protected override void OnLogicInit()
	{
		if (null == mRenderer)
		{
			// The renderer is looked up only once, and later inits reuse the cached one.
			mRenderer = mAttachObstacle.gameObject.GetComponentInChildren<MeshRenderer>();
		}

		mSpeed = mAttachObstacle.pMonsterData.moveSpeed;
		mDistance = mAttachObstacle.pMonsterData.attackPlayerDist;

		MonsterMaterial monsterMaterial = new MonsterMaterial(mAttachObstacle.pMonsterData.material);

		// A material that loads as null leaves the renderer's current material in place; all three
		// are released in OnLogicDestroy.
		NormalMaterial = ObjectLoader.LoadMaterial(monsterMaterial.NormalPath);
		if (NormalMaterial != null && null != mRenderer)
		{
			mRenderer.sharedMaterial = NormalMaterial.pMaterial;
		}

		InjuryMaterial = ObjectLoader.LoadMaterial(monsterMaterial.InjuryPath);
		WalkMaterial = ObjectLoader.LoadMaterial(monsterMaterial.WalkPath);

		mStabState = EStabState.Attack;

		mAttachObstacle.SetKinematic(false);
	}

	protected override void OnInjury(int hpDecrease, float hitBack)
	{
		base.OnInjury(hpDecrease, hitBack);

		// Clearing isActive stops the translation in OnLogicFixedUpdate, so a monster that has
		// been hit stops walking.
		mAttachObstacle.isActive = false;

		if (InjuryMaterial != null && null != mRenderer)
		{
			mRenderer.sharedMaterial = InjuryMaterial.pMaterial;
		}
	}

	protected override void OnDead()
	{
		base.OnDead();
		mAttachObstacle.ObUpdateScore(mAttachObstacle.transform, mAttachObstacle.pMonsterData.killScore);
		if(null != mAttachObstacle)
		{
			mAttachObstacle.StartCoroutine(Recycle());
		}
	}

	protected override void OnLogicFixedUpdate(float deltaTime)
	{
		base.OnLogicFixedUpdate(deltaTime);

		if (null != mAttachObstacle)
		{
			if (mAttachObstacle.isActive && !mIsStand)
			{
				// Moves along its own x axis; for example, mSpeed 2 and deltaTime 0.02 give 0.04
				// units per step.
				mAttachObstacle.transform.Translate(mSpeed * deltaTime, 0, 0);
			}

			if (mIsStand)
			{
				Vector3 playerDir = GameData.Instance.Player.position - mAttachObstacle.transform.position;
				playerDir.Normalize();
				// Casts up to 100 units toward the runner against the role layer. Only a hit
				// closer than mDistance starts the walk; a farther hit keeps the monster standing
				// and checking on every step.
				if(Physics.Raycast(mAttachObstacle.transform.position, playerDir, out mHit, 100, 1 << (int)LayerMaskDef.RoleLayer))
				{
					if(mHit.distance < mDistance)
					{
						mIsStand = false;

						if(WalkMaterial != null && null != mRenderer)
						{
							mRenderer.sharedMaterial = WalkMaterial.pMaterial;
						}
					}
				}
			}
		}
	}

	protected override void OnLogicDestroy()
	{
		base.OnLogicDestroy();

		if(NormalMaterial != null)
		{
			NormalMaterial.Destroy();
		}

		if (WalkMaterial != null)
		{
			WalkMaterial.Destroy();
		}

		if(InjuryMaterial != null)
		{
			InjuryMaterial.Destroy();
		}

		// Nulled so that a later destroy does not release the same materials again.
		NormalMaterial = null;
		WalkMaterial = null;
		InjuryMaterial = null;
	}

	protected override IEnumerator Recycle()
	{
		yield return new WaitForSeconds(0.8f);

		PathologicalGames.SpawnPool itemPool = MonoSingleton<PoolsManager>.Instance.GetPoolByName("ItemPool");
		if (null != itemPool)
		{
			// Nothing is despawned if no pool named "ItemPool" is found.
			itemPool.Despawn(mAttachObstacle.transform);
		}
	}

	protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
	{
		base.NotifyTriggerEnter(thisGameObject, collider);

		Role player = collider.gameObject.GetComponentInParent<Role>();
		if (null != player)
		{
			mAttachObstacle.SetKinematic(true);
		}
		if (null != player && mStabState == EStabState.Attack)
		{
			if(!SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
			{

			}

			mStabState = EStabState.End;
		}
	}

	protected override void OnRecycleObject()
	{
		base.OnRecycleObject();
		if (NormalMaterial != null && null != mRenderer)
		{
			mRenderer.sharedMaterial = NormalMaterial.pMaterial;
		}
		mStabState = EStabState.Attack;
		mIsStand = true;
	}
}
