/// <summary>
/// Declares the game's callback contracts and delegate types. Nothing here holds state or code, so
/// each one only fixes the shape that implementers and callers must match. IEffectTimer asks for a
/// single recovery call that takes no arguments.
/// </summary>
public interface IEffectTimer
{
    void CallRecoverEffect();
}

public interface IFSM
{
    void Enter();
    void Execute();
    void Exit();
}

public interface IGuide
{
    int GuideID { get; set; }
    int GroupID { get; set; }
    bool Running();
    void Start();
    void Update(float deltaTime);
    void Finished();
    int nextGuideID { get; set; }
    bool IsEndNut { get; set; }
}

public interface IMonster
{
    void MonsterDetailInfo(MonsterTotalInfo val);
}

public interface IProp
{
    void PropDetailInfo(PropTotalInfo val);
}

public interface IPurchase
{
    void onPurchaseSuccessed(int type);
    void onPurchaseFailed();
}

public interface ISceneCommand
{
    void excute();
}

public interface SkillInterface
{
    void Init(int id, UnityEngine.Transform node = null);
    void DoSkill(string effectName = null);
    void EndSkill();
    int GetID();
}

public interface VideoInterface
{
    void PlayVideo(string vStrVideoName);
    void PlayVideo(string vStrVideoName, System.Action vPlayFinishCallBack, float vDelayTime);
    void PlayVideo(string vStrVideoName, System.Action<object> vPlayFinishCallBack, object vCallBackParmar, float vDelayTime);
}

/// <summary>
/// Returns an IEnumerator, the type Unity's StartCoroutine takes, built from a ParamTable.
/// </summary>
public delegate System.Collections.IEnumerator MonoCoroutine(ParamTable table);

public delegate void OnEffectFinish();

/// <summary>
/// Has the same signature as OnTimeIntervalCallBack but is a separate delegate type, so an instance
/// of one can't be assigned to the other without wrapping.
/// </summary>
public delegate void OnTimeFinishCallBack(ParamTable pt);

public delegate void OnTimeIntervalCallBack(ParamTable pt);
