// Stand-in for Xamarin.Android's Android.Runtime JNI layer. There is no Java VM here: a
// handle names a managed object in one table, and a "Java class" is a java_class whose
// methods and static fields a library's stand-in registers (see events_library.cs).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor)]
    public sealed class RegisterAttribute : Attribute
    {
        public string name;
        public string signature;
        public string connector;
        public bool DoNotGenerateAcw { get; set; }
        public RegisterAttribute(string name) { this.name = name; }
        public RegisterAttribute(string name, string signature, string connector) { this.name = name; this.signature = signature; this.connector = connector; }
    }

    /// <summary>
    /// Has only boolean, long, double and reference members, unlike Xamarin.Android's JValue, which
    /// also has byte, char, short, int and float ones.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] public bool z;
        [FieldOffset(0)] public long j;
        [FieldOffset(0)] public double d;
        [FieldOffset(0)] public IntPtr l;
        public JValue(bool value) : this() { z = value; }
        public JValue(long value) : this() { j = value; }
        public JValue(double value) : this() { d = value; }
        public JValue(IntPtr value) : this() { l = value; }
        public JValue(Java.Lang.Object value) : this() { l = value == null ? IntPtr.Zero : value.Handle; }
    }

    /// <summary>A Java class of the stand-in: its methods by name and signature, and its static fields.</summary>
    public class java_class
    {
        public string name;
        public Dictionary<string, Func<object, object[], object>> methods = new Dictionary<string, Func<object, object[], object>>();
        public Dictionary<string, object> fields = new Dictionary<string, object>();
        public java_class(string name) { this.name = name; }
    }

    public static unsafe class JNIEnv
    {
        static Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();
        static long last_ref;
        static Dictionary<string, java_class> classes = new Dictionary<string, java_class>();

        static JNIEnv()
        {
            java_class events = Com.Valnolor.Events.events_library.java_class();
            classes[events.name] = events;
        }

        public static IntPtr new_ref(object o)
        {
            if (o == null) return IntPtr.Zero;
            lock (refs) { IntPtr h = new IntPtr(++last_ref); refs[h] = o; return h; }
        }

        public static object get_ref(IntPtr handle)
        {
            lock (refs)
            {
                object o;
                if (handle == IntPtr.Zero) return null;
                if (!refs.TryGetValue(handle, out o)) throw new InvalidOperationException("JNI: stale reference " + handle);
                return o;
            }
        }

        public static void DeleteLocalRef(IntPtr handle) { lock (refs) refs.Remove(handle); }

        public static IntPtr FindClass(string name, ref IntPtr cached)
        {
            java_class c;
            if (cached != IntPtr.Zero) return cached;
            if (!classes.TryGetValue(name, out c)) throw new Java.Lang.Throwable("java.lang.NoClassDefFoundError: " + name);
            return cached = new_ref(c);
        }

        static IntPtr member_id(IntPtr klass, string key, bool field)
        {
            java_class c = (java_class)get_ref(klass);
            if (field ? !c.fields.ContainsKey(key) : !c.methods.ContainsKey(key)) throw new Java.Lang.Throwable((field ? "java.lang.NoSuchFieldError: " : "java.lang.NoSuchMethodError: ") + c.name + "." + key);
            return new_ref(new KeyValuePair<java_class, string>(c, key));
        }

        /// <summary>
        /// Instance and static method IDs are looked up alike, so GetMethodID finds a static method
        /// here, which real JNI rejects with NoSuchMethodError.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr klass, string name, string signature) { return member_id(klass, name + signature, false); }
        public static IntPtr GetStaticMethodID(IntPtr klass, string name, string signature) { return member_id(klass, name + signature, false); }
        /// <summary>
        /// The signature is ignored, so a field is found whatever type it names, unlike JNI, which
        /// needs the type to match.
        /// </summary>
        public static IntPtr GetStaticFieldID(IntPtr klass, string name, string signature) { return member_id(klass, name, true); }

        public static IntPtr GetStaticObjectField(IntPtr klass, IntPtr field)
        {
            var id = (KeyValuePair<java_class, string>)get_ref(field);
            return new_ref(id.Key.fields[id.Value]);
        }

        // The arguments are read by the method's signature, as the VM reads a jvalue array.
        static object call(IntPtr target, IntPtr method, JValue* args)
        {
            var id = (KeyValuePair<java_class, string>)get_ref(method);
            string sig = id.Value.Substring(id.Value.IndexOf('('));
            var list = new List<object>();
            for (int p = 1; sig[p] != ')'; p++)
            {
                JValue v = args[list.Count];
                char t = sig[p];
                while (sig[p] == '[') p++;
                if (sig[p] == 'L') p = sig.IndexOf(';', p);
                if (t == 'L' || t == '[') list.Add(get_ref(v.l));
                else if (t == 'Z') list.Add(v.z);
                else if (t == 'D') list.Add(v.d);
                else list.Add(v.j);
            }
            return id.Key.methods[id.Value](target == IntPtr.Zero ? null : get_ref(target), list.ToArray());
        }

        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method) { return new_ref(call(obj, method, null)); }
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method, JValue* args) { return new_ref(call(obj, method, args)); }
        public static IntPtr CallStaticObjectMethod(IntPtr klass, IntPtr method) { return new_ref(call(IntPtr.Zero, method, null)); }
        public static IntPtr CallStaticObjectMethod(IntPtr klass, IntPtr method, JValue* args) { return new_ref(call(IntPtr.Zero, method, args)); }
        public static void CallVoidMethod(IntPtr obj, IntPtr method) { call(obj, method, null); }
        public static void CallVoidMethod(IntPtr obj, IntPtr method, JValue* args) { call(obj, method, args); }

        public static IntPtr NewString(string text) { return new_ref(text); }

        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            string s = (string)get_ref(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer) DeleteLocalRef(handle);
            return s;
        }

        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type element_type)
        {
            var items = (object[])get_ref(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer) DeleteLocalRef(handle);
            Array a = Array.CreateInstance(element_type, items.Length);
            for (int i = 0; i < items.Length; i++)
                a.SetValue(typeof(Java.Lang.Object).GetMethod("GetObject", new[] { typeof(IntPtr), typeof(JniHandleOwnership) }).MakeGenericMethod(element_type).Invoke(null, new object[] { new_ref(items[i]), JniHandleOwnership.TransferLocalRef }), i);
            return a;
        }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged, unlike Xamarin.Android, which wraps it so a managed
        /// exception thrown from a Java callback goes to its unhandled-exception handling.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) { return dlg; }
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Empty in this stub, unlike Xamarin.Android, which updates library resource ids here.
        /// </summary>
        public static void UpdateIdValues() { }
    }
}
