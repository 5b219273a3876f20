// Stands in for Unity's UnityEngine.MonoBehaviour: coroutines and Invoke by method name. Messages
// (Awake, Start, Update...) are found by name through reflection by Player.cs.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            var r = Player.Call(this, methodName, null, false, out bool found) as IEnumerator;
            if (!found) Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name);
            return r == null ? null : Player.StartCoroutine(this, r, methodName);
        }
        public void StopCoroutine(string methodName) => Player.StopCoroutines(this, c => c.m_Method == methodName);
        public void StopCoroutine(IEnumerator routine) => Player.StopCoroutines(this, c => c.m_Root == routine);
        public void StopCoroutine(Coroutine routine) => Player.StopCoroutines(this, c => c == routine);

        public void Invoke(string methodName, float time) => Player.AddInvoke(this, methodName, time, -1);
        public void CancelInvoke() => Player.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Player.CancelInvokes(this, methodName ?? "");
        public bool IsInvoking(string methodName) => Player.s_Invokes.Exists(i => i.owner == this && i.method == methodName);
    }
}
