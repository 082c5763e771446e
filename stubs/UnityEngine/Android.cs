// Stand-in for the Unity engine's bridge to the device's Java side (the device is not rebuilt).
// Each call prints one line naming the class, the member and the arguments, and answers the type's
// default, or a new stand-in object where a Java object is asked for.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Print("new " + className, args);
        }

        /// <summary>A class handle, or an object the Java side handed back: made without a line.</summary>
        private protected AndroidJavaObject(string className, bool quiet)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);

        public void CallStatic(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Java] " + className + "." + fieldName);
            return Result<T>(fieldName);
        }

        public void Dispose()
        {
        }

        public override string ToString() => className;

        private T Answer<T>(string methodName, object[] args)
        {
            Print(className + "." + methodName, args);
            return Result<T>(methodName);
        }

        private T Result<T>(string member) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + member, true) : default(T);

        private static void Print(string call, object[] args)
        {
            Debug.Log("[Java] " + call + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
