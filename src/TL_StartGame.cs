/*
 * Logic for the StartGame step; it adds no behavior to TutorialLogic.
 */
using UnityEngine;

public class TL_StartGame : TutorialLogic {
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
