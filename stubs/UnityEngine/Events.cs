// Stand-in for UnityEngine.Events.UnityEvent: the calls a scene sets up (target object and method name, kept and
// re-pointed by Instantiate as Unity's serialized calls are); Invoke calls them all.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string methodName = "";
    }

    [Serializable]
    public class UnityEvent
    {
        private List<PersistentCall> calls = new List<PersistentCall>();

        /// <summary>For the host, as a scene's setup: Invoke calls the method of that name (no parameters, public
        /// or not) on target.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            calls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                if (call.target == null) continue;
                MethodInfo m = FindMethod(call.target.GetType(), call.methodName);
                if (m == null)
                {
                    Debug.LogError("UnityEvent: " + call.target.GetType().Name + " has no method " + call.methodName);
                    continue;
                }
                try
                {
                    m.Invoke(call.target, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }
    }
}
