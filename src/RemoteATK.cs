/*
 * Launches a pooled projectile for a skill id. DoSkill spawns the bullet by id at the parent's
 * position, picks a release delay from the id, and initialises its Bullet with Distance, Durantion
 * and the id. It then schedules ReleaseSkill, which detaches the bullet and starts its move. The
 * spawned bullets wait in a queue, so each pending release acts on the bullet of its own call.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RemoteATK : MonoBehaviour,SkillInterface {
    private int id;
    private Bullet bullet;
    private Transform tempBullet;
    private Queue<Transform> pendingBullets = new Queue<Transform>();
    public float Delay = 1f;
    public float Distance = 10;
    public float Durantion = 1;
    public void Init(int id, Transform node = null )
    {
        this.id = id;
        
    }

    public void DoSkill( string effectName = null )
    {
       
        tempBullet = SpawnManager.Instance.SpawnSingleItem(id.ToString(), 1);
        if (tempBullet != null)
        {
            tempBullet.SetParent(transform.parent);
            tempBullet.position = transform.parent.position;
            tempBullet.rotation = Quaternion.identity;
            tempBullet.localScale = Vector3.one;
        }
        // Ids outside this chain keep the current Delay, which starts at 1 or at the inspector
        // value.
        if (id == 51004)
        {
            Delay = 1f;
        }
        else if(id==51005)
        {
            Delay = 0.5f;
        }
        else if(id == 51006)
        {
            Delay = 0.5f;
        }
        else if(id == 51007)
        {
            Delay = 4f;
        }
        else if (id == 51008)
        {
            Delay = 8f;
        }
        if (tempBullet == null)
        {
            return;
        }
        bullet = tempBullet.GetComponent<Bullet>();
        bullet.Init(Distance,Durantion,id);

        pendingBullets.Enqueue(tempBullet);
        Invoke( "ReleaseSkill", Delay );
    }

    private void ReleaseSkill()
    {
        tempBullet = pendingBullets.Dequeue();
        if (tempBullet == null)
        {
            return;
        }
        // worldPositionStays keeps the bullet where it is in the world, so it no longer follows
        // the parent while it moves.
        tempBullet.SetParent(null,true);
        bullet = tempBullet.GetComponent<Bullet>();
        bullet.DoMove(Distance, Durantion);
    }

    private void KillBullet()
    {
        
    }

    public void EndSkill() {


    }

    public void Update() {
       
    }

    public int GetID()
    {
        return id;
    }
}
