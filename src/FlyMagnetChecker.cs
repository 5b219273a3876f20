/*
 * Declares an empty MonoBehaviour; attaching it adds no fields or callbacks.
 */
using UnityEngine;

public class FlyMagnetChecker : MonoBehaviour
{
}
