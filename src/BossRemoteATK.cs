/*
 * Boss ranged skill: DoSkill spawns a pooled bullet under the skill id, holds it at node at one of
 * three heights, and after Delay seconds ReleaseSkill detaches it and sends it moving. The release
 * timer only advances in this component's Update.
 */
using UnityEngine;

public class BossRemoteATK : MonoBehaviour, SkillInterface
{
    private int id;

    private BossBullet bullet;

    public float Delay = 2f;

    public float Distance = 10f;

    public float Durantion = 1f;

    private Transform tempBullet;

    private Transform node;

    private Timer releaseTimer;
    public void Init(int id, Transform node = null)
    {
        this.id = id;
        this.node = node;
    }

    public void DoSkill(string effectName = null)
    {
        // node must have been set by Init before this runs, since its position is read once
        // spawning succeeds.
        tempBullet = SpawnManager.Instance.SpawnSingleItem(id.ToString(), 1);

        if (tempBullet != null)
        {
            tempBullet.SetParent(node);

            tempBullet.position = node.position;
            tempBullet.rotation = Quaternion.identity;
            tempBullet.localScale = Vector3.one;
        }
        else
        {
            return;
        }
        bullet = tempBullet.GetComponent<BossBullet>();
        bullet.Init(Distance, Durantion, id);

        // Random.Range with ints excludes 3, so the height offset is 0.4, 1.4 or 2.4.
        int random = Random.Range(0, 3);
        tempBullet.position = new Vector3(tempBullet.position.x, tempBullet.position.y + 0.4f + 1.0f * random, tempBullet.position.z);
        releaseTimer = Timer.CreateTimer(Delay, ReleaseSkill);
    }

    private void ReleaseSkill(ParamTable pt)
    {
        // Cleared first so Update stops ticking the finished timer.
        releaseTimer = null;

        if (tempBullet == null)
        {
            return;
        }
        tempBullet.SetParent(null);
        bullet.DoMove(Distance, Durantion);
    }

    public void Update()
    {
        if (releaseTimer != null)
        {
            releaseTimer.Update(Time.deltaTime);
        }
    }

    void KillBullet()
    {
    }

    public void EndSkill()
    {

    }

    public int GetID()
    {
        return id;
    }
}
