// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and listeners "wired in the
// editor" (persistent: a target object and a method name, copied by Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> m_Calls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        /// <summary>A listener a scene wires as the editor would: a method (public or not) on target, with an optional argument.</summary>
        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            m_Calls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }
        public void Invoke()
        {
            foreach (PersistentCall call in m_Calls.ToArray())
            {
                if (call.target == null) continue;
                var m = Engine.FindMethod(call.target.GetType(), call.method, call.argument == null ? 0 : 1);
                m.Invoke(call.target, m.GetParameters().Length == 0 ? null : new[] { call.argument });
            }
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
    }
}
