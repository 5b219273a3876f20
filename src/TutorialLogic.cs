/*
 * Base for tutorial steps: the public Init, Update and Destroy forward to overridable hooks that
 * do nothing by default.
 */
using UnityEngine;

public abstract class TutorialLogic
{
	public void Init()
	{
		OnInit ();
	}

	public void Update(float deltaTime)
	{
		OnUpdate (deltaTime);
	}

	public void Destroy()
	{
		OnDestroy ();
	}

	protected virtual void OnInit()
	{
		
	}

	protected virtual void OnUpdate(float deltaTime)
	{
		
	}

	protected virtual void OnDestroy()
	{
		
	}
}
