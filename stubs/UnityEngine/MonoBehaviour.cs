// Stands in for Unity's UnityEngine.MonoBehaviour: coroutines and Invoke by method name. Messages
// (Awake, Start, Update...) are found by name through reflection by Player.cs.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);
        Coroutine StartCoroutine(string methodName, object value, bool hasArg)
        {
            var r = Player.Call(this, methodName, value, hasArg, out bool found) as IEnumerator;
            if (!found) Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name);
            return r == null ? null : Player.StartCoroutine(this, r, methodName);
        }
        public void StopCoroutine(string methodName) => Player.StopCoroutines(this, c => c.m_Method == methodName);
        public void StopCoroutine(IEnumerator routine) => Player.StopCoroutines(this, c => c.m_Root == routine);
        public void StopCoroutine(Coroutine routine) => Player.StopCoroutines(this, c => c == routine);
        public void StopAllCoroutines() => Player.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => Player.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Player.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Player.CancelInvokes(this, null);
        public void CancelInvoke(string methodName) => Player.CancelInvokes(this, methodName ?? "");
        public bool IsInvoking() => Player.s_Invokes.Exists(i => i.owner == this);
        public bool IsInvoking(string methodName) => Player.s_Invokes.Exists(i => i.owner == this && i.method == methodName);
    }
}
