/*
 * A component that only carries a public canAtk flag; Start does nothing.
 */
using DG.Tweening;
using UnityEngine;

public class atk : MonoBehaviour
{
	public bool canAtk;
	void Start () {
	
	}
}
