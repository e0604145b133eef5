/*
 * Binds the abstract Java class com.valnolor.events.Events so C# can reach its shared instance,
 * its three sendEvent overloads and unConfigureImpl. Calls flow in two directions. The static
 * getInstance wrapper and EventsInvoker turn C# calls into JNI calls on a Java object. Each
 * Get...Handler connector builds, once, a delegate to an n_ method that turns a call arriving from
 * Java into a call on the managed abstract method. The Register attributes tie each method to its
 * Java name, JNI signature and connector, so those strings must stay in step with the Java class.
 */
using System;
using Android.Runtime;
using JavaObject = Java.Lang.Object;

namespace Com.Valnolor.Events
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']"
	[Register("com/valnolor/events/Events", DoNotGenerateAcw=true)]
	public abstract class Events : global::Java.Lang.Object {
		/// <summary>
		/// Filled and reused by JNIEnv.FindClass in class_ref. EventsInvoker reaches it through
		/// Events.class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/valnolor/events/Events", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Events); }
		}

		/// <summary>
		/// Protected, so only subclasses wrap a Java reference. Because the class is abstract, a
		/// Java object seen from C# is always held by a subclass such as EventsInvoker.
		/// </summary>
		protected Events (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_getInstance;
		/// <summary>
		/// Each read calls Java's static getInstance, and nothing is stored here, so the result
		/// reflects whatever object Java returns at that moment. Because Events is abstract,
		/// GetObject needs a concrete managed type to wrap the result, and EventsInvoker below
		/// serves that role.
		/// </summary>
		public static global::Com.Valnolor.Events.Events Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lcom/valnolor/events/Events;", "GetGetInstanceHandler")]
			get {
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/valnolor/events/Events;");
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Events> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate for the Event overload, created once and then returned on every later request.
		/// </summary>
		static Delegate cb_sendEvent_Lcom_valnolor_events_Event_;
#pragma warning disable 0169
		static Delegate GetSendEvent_Lcom_valnolor_events_Event_Handler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the n_ method so the runtime can use it as the
			// native body of sendEvent when a C# subclass overrides it. The cast fixes the JNI
			// shape: env, this, and one argument.
			if (cb_sendEvent_Lcom_valnolor_events_Event_ == null)
				cb_sendEvent_Lcom_valnolor_events_Event_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SendEvent_Lcom_valnolor_events_Event_);
			return cb_sendEvent_Lcom_valnolor_events_Event_;
		}

		static void n_SendEvent_Lcom_valnolor_events_Event_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because these handles belong to the Java caller for the
			// duration of the call, so the wrappers must not release them.
			global::Com.Valnolor.Events.Events __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Events> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Valnolor.Events.Event p0 = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch selects the C# override, which is how a Java call to sendEvent
			// reaches a managed subclass.
			__this.SendEvent (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='sendEvent' and count(parameter)=1 and parameter[1][@type='com.valnolor.events.Event']]"
		[Register ("sendEvent", "(Lcom/valnolor/events/Event;)V", "GetSendEvent_Lcom_valnolor_events_Event_Handler")]
		public abstract void SendEvent (global::Com.Valnolor.Events.Event p0);

		static Delegate cb_sendEvent_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSendEvent_Ljava_lang_String_Handler ()
		{
			if (cb_sendEvent_Ljava_lang_String_ == null)
				cb_sendEvent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SendEvent_Ljava_lang_String_);
			return cb_sendEvent_Ljava_lang_String_;
		}

		static void n_SendEvent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Valnolor.Events.Events __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Events> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string, and the Java reference itself is
			// left to the caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SendEvent (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='sendEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("sendEvent", "(Ljava/lang/String;)V", "GetSendEvent_Ljava_lang_String_Handler")]
		public abstract void SendEvent (string p0);

		static Delegate cb_sendEvent_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSendEvent_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_sendEvent_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_sendEvent_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendEvent_Ljava_lang_String_Ljava_lang_String_);
			return cb_sendEvent_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Same as the one-string case but with two arguments, which keep their Java order as p0
		/// and p1.
		/// </summary>
		static void n_SendEvent_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Valnolor.Events.Events __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Events> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendEvent (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='sendEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("sendEvent", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSendEvent_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract void SendEvent (string p0, string p1);

		static Delegate cb_unConfigureImpl;
#pragma warning disable 0169
		static Delegate GetUnConfigureImplHandler ()
		{
			if (cb_unConfigureImpl == null)
				cb_unConfigureImpl = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnConfigureImpl);
			return cb_unConfigureImpl;
		}

		/// <summary>
		/// Takes no arguments besides env and this, hence the Action&lt;IntPtr, IntPtr&gt; delegate
		/// type.
		/// </summary>
		static void n_UnConfigureImpl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Valnolor.Events.Events __this = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Events> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UnConfigureImpl ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='unConfigureImpl' and count(parameter)=0]"
		[Register ("unConfigureImpl", "()V", "GetUnConfigureImplHandler")]
		protected abstract void UnConfigureImpl ();

	}

	/// <summary>
	/// Concrete subclass through which a Java Events object is used from C#. It registers under the
	/// same Java class name and implements each abstract member by calling the Java method over
	/// JNI.
	/// </summary>
	[global::Android.Runtime.Register ("com/valnolor/events/Events", DoNotGenerateAcw=true)]
	internal class EventsInvoker : Events {

		public EventsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Reports EventsInvoker as the managed type, while ThresholdClass stays the inherited
		/// Events class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (EventsInvoker); }
		}

		static IntPtr id_sendEvent_Lcom_valnolor_events_Event_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='sendEvent' and count(parameter)=1 and parameter[1][@type='com.valnolor.events.Event']]"
		[Register ("sendEvent", "(Lcom/valnolor/events/Event;)V", "GetSendEvent_Lcom_valnolor_events_Event_Handler")]
		public override unsafe void SendEvent (global::Com.Valnolor.Events.Event p0)
		{
			// Method IDs are looked up on the Events class, not on the object's actual Java class.
			// CallVoidMethod dispatches virtually, so the Java subclass's implementation still
			// runs.
			if (id_sendEvent_Lcom_valnolor_events_Event_ == IntPtr.Zero)
				id_sendEvent_Lcom_valnolor_events_Event_ = JNIEnv.GetMethodID (Events.class_ref, "sendEvent", "(Lcom/valnolor/events/Event;)V");
			JValue* __args = stackalloc JValue [1];
			// JValue carries the Event's Java reference as the single argument.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_sendEvent_Lcom_valnolor_events_Event_, __args);
		}

		static IntPtr id_sendEvent_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='sendEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("sendEvent", "(Ljava/lang/String;)V", "GetSendEvent_Ljava_lang_String_Handler")]
		public override unsafe void SendEvent (string p0)
		{
			if (id_sendEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_sendEvent_Ljava_lang_String_ = JNIEnv.GetMethodID (Events.class_ref, "sendEvent", "(Ljava/lang/String;)V");
			// Creates a Java string local reference from p0, which the finally block releases even
			// if the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod  (Handle, id_sendEvent_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_sendEvent_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='sendEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("sendEvent", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSendEvent_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void SendEvent (string p0, string p1)
		{
			if (id_sendEvent_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_sendEvent_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (Events.class_ref, "sendEvent", "(Ljava/lang/String;Ljava/lang/String;)V");
			// Both Java strings are made before the try, and the finally deletes both. The
			// argument order, p0 then p1, must match the (String, String) signature.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallVoidMethod  (Handle, id_sendEvent_Ljava_lang_String_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static IntPtr id_unConfigureImpl;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/class[@name='Events']/method[@name='unConfigureImpl' and count(parameter)=0]"
		[Register ("unConfigureImpl", "()V", "GetUnConfigureImplHandler")]
		protected override void UnConfigureImpl ()
		{
			if (id_unConfigureImpl == IntPtr.Zero)
				id_unConfigureImpl = JNIEnv.GetMethodID (Events.class_ref, "unConfigureImpl", "()V");
			// Invokes the Java method on the wrapped object. On the C# side it is protected, so
			// only subclasses can reach it.
			JNIEnv.CallVoidMethod  (Handle, id_unConfigureImpl);
		}

	}
}
