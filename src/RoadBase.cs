/*
 * A piece of road (its BoxCollider on the ground layer is what the role runs on). It tells where
 * a role that left the road near it can safely come back.
 */
using UnityEngine;

public class RoadBase : MonoBehaviour
{
    /// <summary>
    /// Returned when the road is not near the role.
    /// </summary>
    public static Vector3 DEFAULT_NEAREST_POINT = new Vector3(float.MinValue, float.MinValue, float.MinValue);

    /// <summary>
    /// How far before the road's start a fallen role is brought back onto it.
    /// </summary>
    private const float REBORN_RANGE = 12f;

    public float MinX
    {
        get { return Edge(-0.5f); }
    }

    public float MaxX
    {
        get { return Edge(0.5f); }
    }

    public float Top
    {
        get
        {
            BoxCollider box = GetComponent<BoxCollider>();
            return transform.position.y + (box.center.y + box.size.y * 0.5f) * transform.lossyScale.y;
        }
    }

    /// <summary>
    /// A point on top of this road for a role at x inside it, or in the gap just before it (the
    /// road's start); DEFAULT_NEAREST_POINT otherwise.
    /// </summary>
    public Vector3 GetNearestRoad(Transform role)
    {
        return GetNearestRoad(role.position);
    }

    public Vector3 GetNearestRoad(Vector3 rolePos)
    {
        float x = rolePos.x;
        if (x < MinX - REBORN_RANGE || x > MaxX)
        {
            return DEFAULT_NEAREST_POINT;
        }
        return new Vector3(Mathf.Max(x, MinX + 1f), Top, transform.position.z);
    }

    float Edge(float side)
    {
        BoxCollider box = GetComponent<BoxCollider>();
        return transform.position.x + (box.center.x + box.size.x * side) * transform.lossyScale.x;
    }
}
