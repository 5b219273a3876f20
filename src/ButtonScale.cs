/*
 * Makes a button pop when pressed: Awake sets the required UITweenScale to scale from 0.9 to 1.1
 * over 0.3 seconds, and each pointer down restarts that tween.
 */
using UnityEngine;
using UGUI;
using UnityEngine.UI;

[RequireComponent(typeof(UITweenScale))]
[RequireComponent(typeof(Image))]
public class ButtonScale : MonoBehaviour {

	private Image img;
	private UITweenScale tweenScale;
	private PlayTween playtween;

	// Use this for initialization
	void Awake () 
	{
		img = GetComponent(typeof(Image)) as Image;
		tweenScale = GetComponent(typeof(UITweenScale)) as UITweenScale;

		tweenScale.from = new Vector3 (0.9f, 0.9f, 0f);
		tweenScale.to = new Vector3 (1.1f, 1.1f, 0f);
		tweenScale.duration = 0.3f;
		tweenScale.ignoreTimeScale = true;
		EventTriggerListener.Get(gameObject).onDown = OnButtonDown;

	}

	void OnButtonDown(GameObject go)
	{
		// Rewinding before playing makes each press replay the whole tween, even while the last
		// one is still running.
		tweenScale.ResetToBeginning ();
		tweenScale.PlayForward ();
	}

	// Update is called once per frame
	void Update () {
		
	}


}
