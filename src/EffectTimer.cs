/*
 * Hides an effect object after a delay: SetRecoverTime hides it and stores the delay and sender,
 * and CallRecoverEffect schedules DoTime, which hides it again and moves it to the sender.
 */
using UnityEngine;

public class EffectTimer : MonoBehaviour, IEffectTimer
{
	float RecoverTm;
	Transform Sender;
	bool IsChild;

	public void SetRecoverTime(Transform sender, float recoverTm, bool isChild)
	{
        gameObject.SetActive(false);
		RecoverTm = recoverTm;
		Sender = sender;
		IsChild = isChild;
	}

    public void SetTime(float time)
    {
        RecoverTm = time;
    }

	public bool GetIsChild()
	{
		return IsChild;
	}

	public void CallRecoverEffect()
	{     
		Invoke("DoTime", RecoverTm);
	}

	void DoTime()
	{
		gameObject.SetActive(false);
		transform.position = Sender.position;

		CancelInvoke("DoTime");
    }
}
