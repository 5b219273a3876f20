/*
 * Keeps a screen-effect camera loaded from a prefab, plus a list of ScreenEffect children that it
 * updates every frame and releases when it is destroyed. Only one child per effect id is kept:
 * adding an effect whose id is already present releases and drops the old one first. RemoveEffect
 * releases a child by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenEffectRoot : ObjectBase
{
    const string SCREEN_EFFECT_CAMERA_PATH = "Prefabs/Camera/ScreenEffectCamera/ScreenEffectCamera";

    /// <summary>
    /// Camera root loaded in OnInit. It stays null if the prefab failed to load, and OnDestroy
    /// checks for that before destroying it.
    /// </summary>
    ResGameObject mRoot = null;

    List<ScreenEffect> mChildEffect = new List<ScreenEffect>();

	public ResGameObject pRoot{
		get{ 
			return mRoot;

		}
	} 

    protected override void OnInit()
    {
        base.OnInit();
        mRoot = ObjectLoader.LoadGameObject(SCREEN_EFFECT_CAMERA_PATH, true);

        if (mRoot == null)
        {
            Logger.Error("Missing prefab at " + SCREEN_EFFECT_CAMERA_PATH);
        }
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        for (int i = 0; i < mChildEffect.Count; ++i)
        {
            mChildEffect[i].Update(deltaTime);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        for (int i = 0; i < mChildEffect.Count; ++i)
        {
            mChildEffect[i].Release();
        }

        // The list is emptied after releasing, so later updates never touch a released effect.
        mChildEffect.Clear();

        if (mRoot != null)
        {
            mRoot.Destroy();
        }
        mRoot = null;
    }

	public void RemoveEffect(uint id)
	{
		for (int i = 0; i < mChildEffect.Count; ++i) {
			// Only the first match is handled; the break stops the scan right after RemoveAt
			// shifts the list.
			if (mChildEffect [i].pEffectId == id) {
				mChildEffect [i].Release ();
				mChildEffect.RemoveAt (i);
				break;
			}
		}
	}

    public void CreateScreenEffect(ScreenEffect se)
    {
        if (se != null)
        {
			for (int i = 0; i < mChildEffect.Count; ++i) {
				if (mChildEffect [i].pEffectId == se.pEffectId) {
					mChildEffect [i].Release ();
					mChildEffect.RemoveAt (i);
					break;
				}
			}
            // The effect is created and parented to this root before it joins the list, so the
            // next OnUpdate already drives it.
            se.CreateEffect();
            se.SetParent(this);
            mChildEffect.Add(se);
        }
    }
}
