// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and listeners "wired in the
// editor" (persistent: a target object and a method name, copied by Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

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
}
