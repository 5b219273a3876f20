/*
 * Player-fired projectile built on MagicHitBoxChecker: Init records the bullet id, sets
 * id-specific behaviour, fires, and passes the id to the hit-box checker. While it flies, a
 * coroutine toggles the BoxCollider every 0.04 s, and DoMove's tween carries it along x until
 * SelfDestroy returns it to SpawnManager. An explosive bullet damages every ObstacleBase within 6
 * units on the Monster layer and despawns on its first hit.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Bullet : MagicHitBoxChecker
{
    public bool inited;

    private Timer fireTimer;

    Tweener moveTween;
    public float thisdelay = 1;
    public float thisdistance = 10;
    public float thisdurantion = 4;
    bool isopenbox = false;
    bool isboom = false;

    public void Init(float distance, float duration, int bulletId)
    {
      id =  bulletId;
        isboom = false;
        // Id 51008 enlarges its collider after 0.5 s, and id 51005 is marked to explode on hit.
        if (id == 51008)
        {
            Invoke("SetBullet51008", 0.5f);
        }
        else if (id == 51005)
        {

            isboom = true;
        }
       
     
        DoFire(null);
        transform.GetComponent<MagicHitBoxChecker>().Init(id);
    }

    private void DoFire(ParamTable pt)
    {
        GetComponent<BoxCollider>().enabled = true;
        isopenbox = true;

        //跑起来 
        if (moveTween != null)
        {
            // A tween kept from an earlier flight is restarted from its beginning, so a respawned
            // bullet replays its path.
            moveTween.Restart(true);//设置从头开始播放
            moveTween.Play();//播放
        }
        fireTimer = null;
        //2 调整参数  以控制子弹  放炸弹 放圆盘  

        StartCoroutine("SetFireTime");
        // With inited set, the GameObject is destroyed after thisdelay seconds whatever the tween
        // is doing.
        if (inited)
        {
            Destroy(gameObject, thisdelay);
        }
    }

    /**DOCarve   直线  曲线
	   *  1 方向  向右 
	   *  2 终点位置 
	   *  3 时间         */
    public void DoMove(float distance, float duration)
    {
        // 创建Tween对象
        moveTween = transform.DOMoveX(thisdistance + transform.position.x, thisdurantion).SetEase(Ease.Linear).OnComplete(SelfDestroy);
    }

    protected override void OnHitTarget()
    {
        base.OnHitTarget();
        if (isboom)
        {
            MonoSingleton<EffectManager>.Instance.PlayEffect(transform.position, "guaiwu_baozha", false, false);//攻击效果添加
            // The mask 1 << layer index limits the 6-unit sphere to colliders on the Monster
            // layer.
            Collider[] targets = Physics.OverlapSphere(transform.position, 6f
             , 1 << LayerMask.NameToLayer("Monster"));
            ObstacleBase obstacleOn;
            for (int i = 0; i < targets.Length; i++)
            {
                if ((obstacleOn = targets[i].transform.GetComponent<ObstacleBase>()) != null)
                {
                    // Damage is ten times the player's Atk; AttackEffect gets (1, 3) when BeAttack
                    // returns true and (3, 3) otherwise.
                    if (obstacleOn.BeAttack(GameData.Instance.Atk * 10, 9))
                    {
                        GameData.Instance.normalFsm.AttackEffect(1, 3);
                    }
                    else
                    {
                        GameData.Instance.normalFsm.AttackEffect(3, 3);
                    }
                }
            }
            SelfDestroy();
        }
      

    }

    /// <summary>
    /// 子弹自毁
    /// </summary>
    public void SelfDestroy()
    {
        StopCoroutine("SetFireTime");
        if (moveTween != null)
        {
            moveTween.Kill();
        }
        SpawnManager.Instance.DespawnItem(transform);
    }
    /// <summary>
    ///改变bossbullet盒子与屏蔽的时间 调整冷却时间
    /// </summary>
    /// <returns></returns>
    private IEnumerator SetFireTime()
    {
        while (true)
        {
            if (isopenbox)
            {
                GetComponent<BoxCollider>().enabled = false;
                isopenbox = false;
            }else
            {
                GetComponent<BoxCollider>().enabled = true;
                isopenbox = true;
            }
            yield return new WaitForSeconds (0.04f);
            
        }
    }
    public int GetID()
    {
        return id;
    }
     public void SetBullet51008()
     {
       
        // Center 5 with size 10 on x makes the box span local x from 0 to 10.
        this.GetComponent<BoxCollider>().center = new Vector3(5f, 0.4f, 0f);
        this.GetComponent<BoxCollider>().size = new Vector3(10, 2.5f, 2.5f);
     }
}
