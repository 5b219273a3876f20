// Stand-in for iTween's path component (iTweenPath): the game reads only its transform, whose
// children are the path's waypoints.
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
}
