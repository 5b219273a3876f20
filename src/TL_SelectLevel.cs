/*
 * Logic for the SelectLevel step; it adds no behavior to TutorialLogic.
 */
using UnityEngine;

public class TL_SelectLevel : TutorialLogic {
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
