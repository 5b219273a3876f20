/*
 * Logic for the StartJump step; it adds no behavior to TutorialLogic.
 */
using UnityEngine;

public class TL_StartJump : TutorialLogic {
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
