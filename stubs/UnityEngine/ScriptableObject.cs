// Stand-in for UnityEngine.ScriptableObject: a data asset; CreateInstance gives its serialized fields the values
// Unity's loading gives them.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(so);
            return so;
        }
    }
}
