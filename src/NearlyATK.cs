/*
 * Fires a melee skill by cloning its own object as a projectile. DoSkill makes the clone once and
 * arms a one-second timer, which Update advances each frame; F1 also calls DoSkill. When the timer
 * fires, DoFire enables the clone's box collider, shakes it and slides it to local Z 10, and
 * KillBullet then destroys it. bullet and fireTimer are the shared state, and clearing each one
 * lets the next DoSkill start over.
 */
using UnityEngine;
using DG.Tweening;

public class NearlyATK : MonoBehaviour, SkillInterface
{
    private Transform bullet;
    private Timer fireTimer;
    private int id;

    public void Init(int id, Transform node = null)
    {
        this.id = id;
    }

    public void DoSkill(string effectName = null)
    {
        if (bullet == null)
        {
            bullet = Instantiate(transform);
            Destroy(bullet.GetComponent<NearlyATK>());
            bullet.SetParent(transform.parent);
            bullet.localPosition = Vector3.zero;
            bullet.rotation = Quaternion.identity;
            bullet.localScale = Vector3.one;
        }

        Debug.LogError(bullet);
        if (fireTimer == null)
        {
            fireTimer = Timer.CreateTimer(1f, DoFire, null);
        }
        else
        {
            // A call made before the timer fires resets the pending timer instead of adding a
            // second one.
            fireTimer.Reset();
        }
    }

    private void DoFire(ParamTable pt)
    {
        bullet.GetComponent<BoxCollider>().enabled = true;
        bullet.DOShakePosition(5, 2f, 10).SetUpdate(false);
        if (bullet != null)
        {
            bullet.DOLocalMoveZ(10, 1).OnComplete(KillBullet);
        }

        // Cleared so the next DoSkill creates a fresh timer.
        fireTimer = null;
    }

    private void KillBullet()
    {
        Destroy(bullet.gameObject);
        // Cleared so the next DoSkill clones a new projectile.
        bullet = null;
    }

    public void EndSkill()
    {
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            DoSkill();
        }
        if (fireTimer != null)
        {
            fireTimer.Update(Time.deltaTime);
            
        }
    }

    public int GetID()
    {
        return id;
    }
}
