/*
 * Base of the points on a road that act when the role reaches them (springs).
 */
using UnityEngine;

public class RoadTriggerPointBase : MonoBehaviour
{
}
