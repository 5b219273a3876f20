/*
 * Acts as a reusable spring launcher: Start caches the collider that Reset later re-enables,
 * OnTriggerEnter turns the trigger off and launches the running role along the child positions,
 * and Reset rewinds the spring animation.
 */
using UnityEngine;

/// <summary>
/// 走方块触发点。
/// </summary>
[ExecuteInEditMode]
public class GoToTargetTriggerPoint : RoadTriggerPointBase
{
    public iTweenPath ipath;
    /// <summary>
    /// 移动时间
    /// </summary>
    public float time;

    /// <summary>
    /// 弹簧动画。
    /// </summary>
    public Animation springAnim;

    /// <summary>
    /// 触发区域碰撞器。
    /// </summary>
    private BoxCollider mTrigger;

    // Use this for initialization
    void Start()
    {
        // If Reset runs before Start, this field is still null and the collider stays disabled.
        mTrigger = transform.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// 进入碰撞范围，
    /// 触发相应功能。
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.name == "GetItemBox")
        {
            transform.GetComponent<BoxCollider>().enabled = false;
            AudioManager.Instance.PlayAudio("item_tancuan", Camera.main.transform, false, false, EnumDataDef.AudioType.Sound, 1f);
            if (springAnim != null)
            {
                springAnim.Play();
                EffectManager.Instance.PlayEffect(springAnim.transform, "40070", false, true);
            }

            // Child order sets the path order; with no children an empty array is passed to
            // GoPath.
            Vector3[] points = new Vector3[transform.childCount];
            for (int i = 0; i < transform.childCount; i ++)
            {
                points[i] = transform.GetChild(i).position;
            }
            // Times under 0.8 pass unchanged; longer ones are scaled, e.g. 2 becomes 1.2, while
            // GotoTargetTime keeps the unscaled value.
            if (time < 0.8f)
            {
                RoleService.Instance.GetRunningRole().GoPath(points, time);
            }
            else
            {
                RoleService.Instance.GetRunningRole().GoPath(points, time*0.6f);
            }

            GameData.Instance.GotoTargetTime = time;
        }
    }

    public void Reset()
    {
        if (null != mTrigger)
        {
            mTrigger.enabled = true;
        }

        if (null != springAnim)
        {
            // Zeroing each state and sampling poses the spring at its first frame before Stop.
            foreach (AnimationState state in springAnim)
            {
                state.time = 0;
            }

            springAnim.Sample();
            springAnim.Stop();
        }
    }
}
