/*
 * Logic for the StartAttack step; it adds no behavior to TutorialLogic.
 */
using UnityEngine;

public class TL_StartAttack : TutorialLogic {
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
