// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy).
// There is no Java VM here: a class name such as "com.brirevio.sdk.BrirevioSDK" finds the C#
// stand-in written for it under the Java. namespace (stubs/Android/JavaSide.cs), and calls go to
// its members by name and argument count.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception { public AndroidJavaException(string message) : base(message) { } }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly object target;
        internal Type type;

        internal AndroidJavaObject(object target) { this.target = target; type = target?.GetType(); }

        public void Call(string methodName, params object[] args) => Invoke(target, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(target, methodName, args));
        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it releases the Java reference
        /// the object holds.
        /// </summary>
        public void Dispose() { }

        protected object Invoke(object instance, string methodName, object[] args)
        {
            args ??= new object[] { null };
            var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            try { return method.Invoke(instance, args.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray()); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        internal static T Wrap<T>(object value) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)(value == null ? null : new AndroidJavaObject(value)) : (T)value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType("Java." + className)
                ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(null, methodName, args));

        public T GetStatic<T>(string fieldName) =>
            Wrap<T>(type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                ?? throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName));
    }

    /// <summary>A C# object handed to Java as an implementation of a Java interface: Java calls it back by method name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, params object[] args)
        {
            var method = GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new AndroidJavaException("No such proxy method: " + javaInterface + "." + methodName);
            object[] passed = args.Select(a => a == null || a is string || a.GetType().IsPrimitive ? a : new AndroidJavaObject(a)).ToArray();
            return method.Invoke(this, passed) is object result ? new AndroidJavaObject(result) : null;
        }
    }
}
