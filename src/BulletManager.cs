/*
 * Fires the boss's shots: a bullet (a pooled item named by its id, carrying a BossBullet) starts
 * at startPos and flies along x to the target's x.
 */
using UnityEngine;

public class BulletManager : MonoSingleton<BulletManager>
{
    private const float DURATION = 1.5f;

    public void CreateBullet(int bulletId, Vector3 startPos, Vector3 targetPos)
    {
        Transform trans = SpawnManager.Instance.SpawnSingleItem(bulletId.ToString(), 5);
        if (trans == null)
        {
            return;
        }
        trans.SetParent(null);
        trans.position = new Vector3(startPos.x, targetPos.y, startPos.z);
        BossBullet bullet = trans.GetComponent<BossBullet>();
        float distance = startPos.x - targetPos.x;
        bullet.Init(distance, DURATION, bulletId);
        bullet.DoMove(distance, DURATION);
    }
}
