// Stand-in for Xamarin.Android's Java.Lang, Java.Util and Org.Json peers: a Java object is
// a handle into the JNIEnv stand-in's table (jni.cs).
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
    public class Object
    {
        public IntPtr Handle { get; private set; }

        protected Object() { Handle = JNIEnv.new_ref(this); }

        // The handle's reference now belongs to this wrapper, whatever transfer says: the
        // stand-in's table has no local or global references of its own.
        protected Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        protected virtual IntPtr ThresholdClass { get { return IntPtr.Zero; } }

        protected virtual Type ThresholdType { get { return GetType(); } }

        /// <summary>Wraps a handle: the managed peer itself, else a new wrapper of T, or of
        /// T's Invoker where T is abstract, as Xamarin.Android does.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            object o = JNIEnv.get_ref(handle);
            if (o == null || o is T) return (T)o;
            Type type = typeof(T).IsAbstract ? typeof(T).Assembly.GetType(typeof(T).FullName + "Invoker") : typeof(T);
            return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            return GetObject<T>(handle, transfer);
        }
    }

    public class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public sealed class Double : Object { }

    public class Throwable : Exception
    {
        public Throwable(string message) : base(message) { }
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object { }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object { }
}
