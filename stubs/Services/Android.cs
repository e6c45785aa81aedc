// Device stand-in for AndroidJavaClass / AndroidJavaObject: no Android here, so it prints the calls made on it.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass)) Print("new", args);
        }

        private AndroidJavaObject(string className, bool result) { this.className = className; }
        public override string ToString() { return className; }
        protected void Print(string method, object[] args) { Debug.Log($"Android: {className}.{method}({string.Join(", ", args.Select(a => a is string s ? $"\"{s}\"" : a))})"); }

        public T GetStatic<T>(string fieldName)
        {
            var value = className + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)value : (T)(object)new AndroidJavaObject(value, true);
        }

        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
        public void Call(string methodName, params object[] args) { Print(methodName, args); }

        /// <summary>
        /// Call&lt;T&gt; here only logs and returns an AndroidJavaObject named after the call,
        /// unlike Unity, which invokes the Java method and returns its result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return (T)(object)new AndroidJavaObject(className + "." + methodName + "()", true);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
