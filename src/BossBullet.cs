/*
 * Boss projectile: DoMove tweens it leftward along x with ease-out and returns it to SpawnManager
 * when the tween ends, while touching a Player-tagged collider damages the running role by 1
 * unless it is invincible.
 */
using UnityEngine;
using DG.Tweening;

public class BossBullet : MonoBehaviour
{
    private float distance;

    private float duration;

    private int id;
    public void Init(float distance, float duration, int id)
    {
        this.distance = distance;
        this.duration = duration;
        this.id = id;
    }

    private void DoFire(ParamTable pt)
    {

    }

    public void DoMove(float distance, float duration)
    {
        // The target x is the current x minus distance, so x 20 with distance 10 ends at 10.
        transform.DOMoveX(transform.position.x - distance, duration).SetEase(Ease.OutQuad).OnComplete(SelfDestroy);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        Role role = SingletonNoMono<RoleService>.Instance.GetRunningRole();
        if (!role.Invincible)
        {
            role.TouchObstacle(true, 1);
        }
    }

    private void SelfDestroy()
    {
        SpawnManager.Instance.DespawnItem(transform);
    }
}
