// Stand-in for Unity's Android bridge (not the real one): the current activity is a placeholder and
// each call is printed and kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call made, as "Class.method(arguments)".</summary>
        public static readonly List<string> Calls = new List<string>();

        public readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Engine.Log("[android] " + call);
        }

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) where T : class
            => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : null;
    }
}
