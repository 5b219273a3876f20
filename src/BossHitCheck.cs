/*
 * Applies a boss strike on demand. Setting ATTACK arms one check; the next FixedUpdate clears the
 * flag and casts one ray left over HitDistance against the masked layers. On a hit, the running
 * role touches an obstacle unless it is invincible.
 */
using UnityEngine;

public class BossHitCheck : MonoBehaviour
{
    [SerializeField]
    public bool ATTACK = false;

    [SerializeField]
    public float HitDistance = 1;
   

    public void Start()
    {
    }

    public void FixedUpdate()
    {
        Debug.DrawLine(transform.position, transform.position + Vector3.left * 1.5f);
        if (ATTACK)
        {
            // Cleared before the cast, so each arming gives exactly one check, hit or miss.
            ATTACK = false;

            RaycastHit hit;
            if (Physics.Raycast(transform.position, Vector3.left, out hit, HitDistance, 0x1000))
            {
                Role role = SingletonNoMono<RoleService>.Instance.GetRunningRole();
                if (!role.Invincible)
                {
                    role.TouchObstacle(true, 1);
                }
            }
        }
    }
}
