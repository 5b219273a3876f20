/*
 * Declares an empty panel that has only inherited UIBoxBase behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class RebornFreePanel : UIBoxBase
{
}
