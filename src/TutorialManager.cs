/*
 * Runs the tutorial as a series of steps, holding the current step, the one live TutorialLogic for
 * it and a finished flag. StartNextTutorial destroys the previous logic before it creates and
 * initializes the next one. OnSystemUpdate forwards each frame's deltaTime to the live logic.
 * FinishCurrentStep only tears down the logic and leaves the step for StartNextTutorial to
 * advance.
 */
using UnityEngine;


public class TutorialManager : SystemBase 
{
	private static object mLock = new object();  
	private static TutorialManager mInstance = null;  
	public static TutorialManager Instance 
	{  
		get  
		{  
			lock(mLock)
			{  
				if(mInstance == null)
				{  
					mInstance = new TutorialManager();
				}
				return mInstance;  
			}  
		}  
	}

	private ETutorialStep mCurrentStep;
	public ETutorialStep pCurrentStep
	{
		get{ return mCurrentStep; }
	}

	private TutorialLogic mTutorialLogic;
	public TutorialLogic pTutorialLogic
	{
		get{ return mTutorialLogic; }
	}

	private bool mFinish = false;
	public bool pFinish
	{
		get{ return mFinish; }
	}

	public TutorialManager()
	{
		mCurrentStep = ETutorialStep.None;
	}

	public void CheckTutorial()
	{
		// The flag is set before the test, so no step is started here, and every later call to
		// FinishCurrentStep or StartNextTutorial returns at once.
		mFinish = true;
		if (!mFinish) {
			StartNextTutorial (ETutorialStep.StartGame);
		}
	}

	public void FinishCurrentStep(ETutorialStep step)
	{
		if (mFinish)
			return;
		if(step != mCurrentStep)
		{
			Debug.LogError("Tutorial Step Error!!!! Current is " + mCurrentStep + " but Enter is" + step);	
			return;
		}
		if (mTutorialLogic != null) {
			mTutorialLogic.Destroy ();
			mTutorialLogic = null;
		}
	}

	public void StartNextTutorial(ETutorialStep step)
	{
		if (mFinish)
			return;
		// Asking for the current step again is ignored, so its logic is not recreated.
		if (step == mCurrentStep)
			return;
		if (mTutorialLogic != null) {
			mTutorialLogic.Destroy ();
			mTutorialLogic = null;
		}	
			
		// Steps with no case, such as None, leave no logic running; FinishAll ends the tutorial.
		mCurrentStep = step;
		switch (step) {
		case ETutorialStep.StartGame:
			{
				mTutorialLogic = new TL_StartGame ();
				mTutorialLogic.Init();
			}
			break;
		case ETutorialStep.SelectLevel:
			{
				mTutorialLogic = new TL_SelectLevel ();
				mTutorialLogic.Init();
			}
			break;
		case ETutorialStep.StartLevel:
			{
				mTutorialLogic = new TL_StartLevel ();
				mTutorialLogic.Init();
			}
			break;
		case ETutorialStep.StartJump:
			{
				mTutorialLogic = new TL_StartJump ();
				mTutorialLogic.Init();
			}
			break;
		case ETutorialStep.StartAttack:
			{
				mTutorialLogic = new TL_StartAttack ();
				mTutorialLogic.Init();
			}
			break;
		case ETutorialStep.FinishAll:
			{
				mFinish = true;
			}
			break;
		}
	}

	protected override void OnSystemUpdate(float deltaTime)
	{
		base.OnSystemUpdate (deltaTime);
		if (mTutorialLogic != null)
			mTutorialLogic.Update (deltaTime);
	}

	protected override void OnSystemInit()
	{
		base.OnSystemInit ();
		CheckTutorial ();
	}
}
