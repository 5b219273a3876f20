/*
 * Logic for the StartLevel step; it adds no behavior to TutorialLogic.
 */
using UnityEngine;

public class TL_StartLevel : TutorialLogic {
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
