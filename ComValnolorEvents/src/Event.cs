/*
 * Wraps a Java Event object for managed code by sending each bound method over JNI to the Java
 * method of the same name. The Java class reference is looked up once and cached. Each method
 * caches its own method ID on first use, copies managed strings into temporary Java strings, packs
 * the arguments into a stack buffer in descriptor order, and calls the Java method, on this
 * object's Handle for instance methods or on the class for static ones. It then wraps the returned
 * Java reference as a managed Event. The only constructor is protected and wraps an existing
 * handle, so callers get instances from the static Build methods. Because most methods return an
 * Event, calls can be chained, e.g. BuildWithName("a").SetPrice(2.5).SetCurrency("b").
 */
using System;
using System.Text;
using Android.Runtime;
using Android.Graphics;

namespace Com.Valnolor.Events
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.valnolor.events']/class[@name='Event']"
	[global::Android.Runtime.Register ("com/valnolor/events/Event", DoNotGenerateAcw=true)]
	public partial class Event : global::Java.Lang.Object {
		/// <summary>
		/// Cache for the Java class reference that FindClass resolves. It starts as IntPtr.Zero and
		/// is shared by all instances and static calls of this type.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class from its slash-separated JNI name. Passing java_class_handle by
		/// ref lets FindClass fill the cache on the first read and hand back the stored reference
		/// afterwards. Every method-ID lookup and static call below therefore uses one class
		/// reference. The new modifier hides the base type's class_ref with this type's own.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/valnolor/events/Event", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports to the Java.Lang.Object base which Java class this binding stands for, using the
		/// cached reference from class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports to the Java.Lang.Object base the managed type that matches the Java class given
		/// by ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (Event); }
		}

		/// <summary>
		/// Wraps a Java reference that already exists instead of creating a Java object. The
		/// transfer value says whether the wrapper takes over a local reference, copies it, or
		/// leaves it alone. GetObject&lt;Event&gt; uses a constructor of this shape to turn each
		/// returned handle into an Event. Because it is protected, the static Build methods are the
		/// public way to obtain an instance.
		/// </summary>
		protected Event (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID for addCustom(String, boolean). The descriptor "(Ljava/lang/String;Z)…Event;"
		/// reads as a String and a boolean (Z) in, an Event out. Each bound method keeps one such
		/// static field, which stays IntPtr.Zero until that method's first call.
		/// </summary>
		static IntPtr id_addCustom_Ljava_lang_String_Z;
		[global::Android.Runtime.Register ("addCustom", "(Ljava/lang/String;Z)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event AddCustom (string p0, bool p1)
		{
			// The ID is looked up only on the first call and reused afterwards, since a JNI method
			// ID stays valid while its class is loaded. Two threads making the first call together
			// may both do the lookup, and each stores the ID for the same descriptor.
			if (id_addCustom_Ljava_lang_String_Z == IntPtr.Zero)
				id_addCustom_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "addCustom", "(Ljava/lang/String;Z)Lcom/valnolor/events/Event;");
			// Copies the managed string into a new Java string held by a local reference. That
			// reference belongs to this method, and the finally block releases it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The try opens only after the Java string exists, so the finally always has a
			// reference to delete, whether the Java call returns or throws.
			try {
				// Arguments go into a stack buffer in the order the descriptor lists them: slot 0
				// the string, slot 1 the boolean. Swapping the slots would hand Java values of the
				// wrong JNI type.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Calls the Java method on this object's Handle. The returned local reference goes
				// to GetObject with TransferLocalRef, so the new Event wrapper takes ownership of
				// it and nothing else here needs deleting.
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_addCustom_Ljava_lang_String_Z, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the temporary Java string. JNI local references are limited, so letting
				// one pile up per call from a long-running thread could fill the local reference
				// table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Overload for a double value, descriptor letter D. Overloads that share one Java name
		/// each need their own cached ID, because JNI tells them apart only by descriptor. Example:
		/// AddCustom("a", 1.5f) passes a float, which C# can only widen to double, so it arrives
		/// here.
		/// </summary>
		static IntPtr id_addCustom_Ljava_lang_String_D;
		[global::Android.Runtime.Register ("addCustom", "(Ljava/lang/String;D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event AddCustom (string p0, double p1)
		{
			if (id_addCustom_Ljava_lang_String_D == IntPtr.Zero)
				id_addCustom_Ljava_lang_String_D = JNIEnv.GetMethodID (class_ref, "addCustom", "(Ljava/lang/String;D)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// A double fits straight into a JValue, so the string is the only argument that
				// needs a local reference and cleanup.
				__args [1] = new JValue (p1);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_addCustom_Ljava_lang_String_D, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Overload for two strings. AddCustom("a", null) does not compile: the null literal fits
		/// the string and Date overloads alike, so the caller must cast to pick one.
		/// </summary>
		static IntPtr id_addCustom_Ljava_lang_String_Ljava_lang_String_;
		[global::Android.Runtime.Register ("addCustom", "(Ljava/lang/String;Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event AddCustom (string p0, string p1)
		{
			if (id_addCustom_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_addCustom_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addCustom", "(Ljava/lang/String;Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Both Java strings exist before the try begins, and the finally below deletes each
			// one after the call.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_addCustom_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Overload taking a Java.Util.Date, descriptor "Ljava/util/Date;". The Date is already a
		/// Java object, so it is passed by its existing handle rather than converted.
		/// </summary>
		static IntPtr id_addCustom_Ljava_lang_String_Ljava_util_Date_;
		[global::Android.Runtime.Register ("addCustom", "(Ljava/lang/String;Ljava/util/Date;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event AddCustom (string p0, global::Java.Util.Date p1)
		{
			if (id_addCustom_Ljava_lang_String_Ljava_util_Date_ == IntPtr.Zero)
				id_addCustom_Ljava_lang_String_Ljava_util_Date_ = JNIEnv.GetMethodID (class_ref, "addCustom", "(Ljava/lang/String;Ljava/util/Date;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The JValue holds the Date wrapper's handle. This creates no new local reference,
				// which is why the finally deletes only the string.
				__args [1] = new JValue (p1);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_addCustom_Ljava_lang_String_Ljava_util_Date_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Overload for a long, descriptor letter J. An int argument chooses this overload: C#
		/// ranks int-to-long above int-to-double because long converts implicitly to double but not
		/// the reverse. So AddCustom("a", 5) reaches Java as the long 5.
		/// </summary>
		static IntPtr id_addCustom_Ljava_lang_String_J;
		[global::Android.Runtime.Register ("addCustom", "(Ljava/lang/String;J)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event AddCustom (string p0, long p1)
		{
			if (id_addCustom_Ljava_lang_String_J == IntPtr.Zero)
				id_addCustom_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "addCustom", "(Ljava/lang/String;J)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_addCustom_Ljava_lang_String_J, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Single-argument overload that passes a whole JSONObject. No string conversion takes
		/// place, so there is no local reference to clean up and no try/finally.
		/// </summary>
		static IntPtr id_addCustom_Lorg_json_JSONObject_;
		[global::Android.Runtime.Register ("addCustom", "(Lorg/json/JSONObject;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event AddCustom (global::Org.Json.JSONObject p0)
		{
			if (id_addCustom_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_addCustom_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "addCustom", "(Lorg/json/JSONObject;)Lcom/valnolor/events/Event;");
			// One slot, matching the single parameter in the descriptor; the JSONObject is passed
			// as its handle.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_addCustom_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Static factory with a Uri in and an Event out. Static methods get their ID from
		/// GetStaticMethodID; an ID from GetMethodID would not fit a static call.
		/// </summary>
		static IntPtr id_buildDeepLink_Landroid_net_Uri_;
		[global::Android.Runtime.Register ("buildDeepLink", "(Landroid/net/Uri;)Lcom/valnolor/events/Event;", "")]
		public static unsafe global::Com.Valnolor.Events.Event BuildDeepLink (global::Android.Net.Uri p0)
		{
			if (id_buildDeepLink_Landroid_net_Uri_ == IntPtr.Zero)
				id_buildDeepLink_Landroid_net_Uri_ = JNIEnv.GetStaticMethodID (class_ref, "buildDeepLink", "(Landroid/net/Uri;)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The static call runs against class_ref instead of Handle, because no Event object
			// exists yet. The returned local reference becomes the new wrapper's own.
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallStaticObjectMethod  (class_ref, id_buildDeepLink_Landroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Static factory taking a string, a boxed Java.Lang.Double and a string. The middle
		/// argument is a Java object, not a primitive, so callers wrap a number first, e.g.
		/// BuildPurchase("a", new Java.Lang.Double(9.99), "b"). Unlike double, that parameter type
		/// also admits null.
		/// </summary>
		static IntPtr id_buildPurchase_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_String_;
		[global::Android.Runtime.Register ("buildPurchase", "(Ljava/lang/String;Ljava/lang/Double;Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public static unsafe global::Com.Valnolor.Events.Event BuildPurchase (string p0, global::Java.Lang.Double p1, string p2)
		{
			if (id_buildPurchase_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_String_ == IntPtr.Zero)
				id_buildPurchase_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "buildPurchase", "(Ljava/lang/String;Ljava/lang/Double;Ljava/lang/String;)Lcom/valnolor/events/Event;");
			// Only the two managed strings need Java copies; p1 is already a Java object and is
			// passed by handle.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Three slots in descriptor order: string, Double, string. p1 sits between the two
				// converted strings, so reordering these assignments would break the match with
				// the descriptor.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallStaticObjectMethod  (class_ref, id_buildPurchase_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Both temporary strings are released here. The Double belongs to the caller and
				// is left untouched.
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Static factory from a single string. Its result can start a chain of the instance
		/// setters below.
		/// </summary>
		static IntPtr id_buildWithName_Ljava_lang_String_;
		[global::Android.Runtime.Register ("buildWithName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public static unsafe global::Com.Valnolor.Events.Event BuildWithName (string p0)
		{
			if (id_buildWithName_Ljava_lang_String_ == IntPtr.Zero)
				id_buildWithName_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "buildWithName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Like the other Build methods, this calls through class_ref with
				// CallStaticObjectMethod. The one-slot buffer holds the converted name string.
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallStaticObjectMethod  (class_ref, id_buildWithName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Static factory taking an EventType. That argument is a bound Java object passed by
		/// handle, so there is nothing to release and the method has no try/finally.
		/// </summary>
		static IntPtr id_buildWithType_Lcom_valnolor_events_EventType_;
		[global::Android.Runtime.Register ("buildWithType", "(Lcom/valnolor/events/EventType;)Lcom/valnolor/events/Event;", "")]
		public static unsafe global::Com.Valnolor.Events.Event BuildWithType (global::Com.Valnolor.Events.EventType p0)
		{
			if (id_buildWithType_Lcom_valnolor_events_EventType_ == IntPtr.Zero)
				id_buildWithType_Lcom_valnolor_events_EventType_ = JNIEnv.GetStaticMethodID (class_ref, "buildWithType", "(Lcom/valnolor/events/EventType;)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallStaticObjectMethod  (class_ref, id_buildWithType_Lcom_valnolor_events_EventType_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// First of the single-string instance setters. All of them follow four steps: convert the
		/// string, call the Java method on Handle, release the string, and wrap the returned Event.
		/// The caller receives whatever Event the Java method returns, and any further chained call
		/// acts on that object.
		/// </summary>
		static IntPtr id_setAction_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAction", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAction (string p0)
		{
			if (id_setAction_Ljava_lang_String_ == IntPtr.Zero)
				id_setAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAction", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The Java result may be a different object from this one. Callers that keep using
				// the original reference instead of the returned one skip nothing in managed code,
				// since no state is held here.
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAction_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The campaign ID is declared as a string, so a numeric ID must be turned into text by the
		/// caller before it can be passed.
		/// </summary>
		static IntPtr id_setAdCampaignId_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdCampaignId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdCampaignId (string p0)
		{
			if (id_setAdCampaignId_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdCampaignId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdCampaignId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdCampaignId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Same string path as SetAdCampaignId, bound to a different Java method. Its ID is cached
		/// in its own field because the method name differs.
		/// </summary>
		static IntPtr id_setAdCampaignName_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdCampaignName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdCampaignName (string p0)
		{
			if (id_setAdCampaignName_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdCampaignName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdCampaignName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdCampaignName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The text is passed through unchanged; nothing on the managed side restricts it to a
		/// fixed set of values.
		/// </summary>
		static IntPtr id_setAdDeviceType_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdDeviceType", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdDeviceType (string p0)
		{
			if (id_setAdDeviceType_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdDeviceType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdDeviceType", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdDeviceType_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// A string-typed ID, handled like SetAdCampaignId, with its own cached method ID.
		/// </summary>
		static IntPtr id_setAdGroupId_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdGroupId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdGroupId (string p0)
		{
			if (id_setAdGroupId_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdGroupId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdGroupId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdGroupId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Sends one string to setAdGroupName. An empty string is passed through like any other
		/// value.
		/// </summary>
		static IntPtr id_setAdGroupName_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdGroupName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdGroupName (string p0)
		{
			if (id_setAdGroupName_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdGroupName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdGroupName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdGroupName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Another single-string setter. The finally releases the Java copy even if the Java method
		/// throws.
		/// </summary>
		static IntPtr id_setAdMediationName_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdMediationName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdMediationName (string p0)
		{
			if (id_setAdMediationName_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdMediationName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdMediationName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdMediationName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Single-string setter for setAdNetworkName; its method ID is looked up separately from
		/// the other ad setters.
		/// </summary>
		static IntPtr id_setAdNetworkName_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdNetworkName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdNetworkName (string p0)
		{
			if (id_setAdNetworkName_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdNetworkName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdNetworkName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdNetworkName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Placement is passed as free text with no managed check.
		/// </summary>
		static IntPtr id_setAdPlacement_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdPlacement", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdPlacement (string p0)
		{
			if (id_setAdPlacement_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdPlacement_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdPlacement", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdPlacement_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The size is one string parameter, not separate numbers. Any dimensions reach Java in
		/// whatever text form the caller builds.
		/// </summary>
		static IntPtr id_setAdSize_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdSize", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdSize (string p0)
		{
			if (id_setAdSize_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdSize_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdSize", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdSize_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Last of the string setters for ad fields, following the same convert, call, release and
		/// wrap steps.
		/// </summary>
		static IntPtr id_setAdType_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setAdType", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetAdType (string p0)
		{
			if (id_setAdType_Ljava_lang_String_ == IntPtr.Zero)
				id_setAdType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAdType", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setAdType_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Boolean setter, descriptor letter Z. No string is converted, so no local reference is
		/// created, and the wrapped result is returned directly without a try/finally.
		/// </summary>
		static IntPtr id_setBackground_Z;
		[global::Android.Runtime.Register ("setBackground", "(Z)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetBackground (bool p0)
		{
			if (id_setBackground_Z == IntPtr.Zero)
				id_setBackground_Z = JNIEnv.GetMethodID (class_ref, "setBackground", "(Z)Lcom/valnolor/events/Event;");
			// The bool goes straight into the JValue slot, which the JNI call reads as a Java
			// boolean.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setBackground_Z, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The parameter is a string, unlike the boolean taken by SetCompleted. Whatever text is
		/// passed reaches Java unchanged.
		/// </summary>
		static IntPtr id_setCheckoutAsGuest_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setCheckoutAsGuest", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetCheckoutAsGuest (string p0)
		{
			if (id_setCheckoutAsGuest_Ljava_lang_String_ == IntPtr.Zero)
				id_setCheckoutAsGuest_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCheckoutAsGuest", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setCheckoutAsGuest_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Boolean setter laid out like SetBackground: one Z slot, no cleanup, and the Java result
		/// wrapped and returned.
		/// </summary>
		static IntPtr id_setCompleted_Z;
		[global::Android.Runtime.Register ("setCompleted", "(Z)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetCompleted (bool p0)
		{
			if (id_setCompleted_Z == IntPtr.Zero)
				id_setCompleted_Z = JNIEnv.GetMethodID (class_ref, "setCompleted", "(Z)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setCompleted_Z, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Single-string setter for the content ID; a number must be formatted as text by the
		/// caller.
		/// </summary>
		static IntPtr id_setContentId_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setContentId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetContentId (string p0)
		{
			if (id_setContentId_Ljava_lang_String_ == IntPtr.Zero)
				id_setContentId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setContentId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setContentId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Sends the content type as plain text; the managed side applies no validation.
		/// </summary>
		static IntPtr id_setContentType_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setContentType", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetContentType (string p0)
		{
			if (id_setContentType_Ljava_lang_String_ == IntPtr.Zero)
				id_setContentType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setContentType", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setContentType_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The currency travels as text. No format or length check happens in this binding before
		/// the Java call.
		/// </summary>
		static IntPtr id_setCurrency_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setCurrency", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetCurrency (string p0)
		{
			if (id_setCurrency_Ljava_lang_String_ == IntPtr.Zero)
				id_setCurrency_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCurrency", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setCurrency_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// SetDate has two overloads, one taking a string and one a Java.Util.Date. SetDate(null)
		/// is ambiguous and needs a cast to pick one.
		/// </summary>
		static IntPtr id_setDate_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setDate", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetDate (string p0)
		{
			if (id_setDate_Ljava_lang_String_ == IntPtr.Zero)
				id_setDate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDate", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setDate_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Date overload. The Date passes by handle, so unlike the string overload it needs no
		/// conversion or cleanup.
		/// </summary>
		static IntPtr id_setDate_Ljava_util_Date_;
		[global::Android.Runtime.Register ("setDate", "(Ljava/util/Date;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetDate (global::Java.Util.Date p0)
		{
			if (id_setDate_Ljava_util_Date_ == IntPtr.Zero)
				id_setDate_Ljava_util_Date_ = JNIEnv.GetMethodID (class_ref, "setDate", "(Ljava/util/Date;)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The returned local reference is transferred into the Event wrapper, as in the other
			// setters.
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setDate_Ljava_util_Date_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Single-string setter; the description text is copied into a temporary Java string and
		/// released after the call.
		/// </summary>
		static IntPtr id_setDescription_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setDescription", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetDescription (string p0)
		{
			if (id_setDescription_Ljava_lang_String_ == IntPtr.Zero)
				id_setDescription_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDescription", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setDescription_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Sends the destination as a string through the standard convert, call and release steps.
		/// </summary>
		static IntPtr id_setDestination_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setDestination", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetDestination (string p0)
		{
			if (id_setDestination_Ljava_lang_String_ == IntPtr.Zero)
				id_setDestination_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setDestination", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setDestination_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Double setter, descriptor letter D. An int argument widens implicitly, so
		/// SetDuration(90) sends 90.0.
		/// </summary>
		static IntPtr id_setDuration_D;
		[global::Android.Runtime.Register ("setDuration", "(D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetDuration (double p0)
		{
			if (id_setDuration_D == IntPtr.Zero)
				id_setDuration_D = JNIEnv.GetMethodID (class_ref, "setDuration", "(D)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setDuration_D, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// String overload of SetEndDate. The text is passed as given, with no parsing on the
		/// managed side.
		/// </summary>
		static IntPtr id_setEndDate_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setEndDate", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetEndDate (string p0)
		{
			if (id_setEndDate_Ljava_lang_String_ == IntPtr.Zero)
				id_setEndDate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setEndDate", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setEndDate_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Date overload of SetEndDate, passed by handle. As with SetDate, a bare null argument
		/// does not compile without a cast.
		/// </summary>
		static IntPtr id_setEndDate_Ljava_util_Date_;
		[global::Android.Runtime.Register ("setEndDate", "(Ljava/util/Date;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetEndDate (global::Java.Util.Date p0)
		{
			if (id_setEndDate_Ljava_util_Date_ == IntPtr.Zero)
				id_setEndDate_Ljava_util_Date_ = JNIEnv.GetMethodID (class_ref, "setEndDate", "(Ljava/util/Date;)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setEndDate_Ljava_util_Date_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// The event data is a single string; any structure inside it is up to the caller.
		/// </summary>
		static IntPtr id_setEventData_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setEventData", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetEventData (string p0)
		{
			if (id_setEventData_Ljava_lang_String_ == IntPtr.Zero)
				id_setEventData_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setEventData", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setEventData_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Two-string setter. Both parameters are strings, so swapping them at the call site still
		/// compiles but sends each value to the other Java parameter.
		/// </summary>
		static IntPtr id_setGooglePlayReceipt_Ljava_lang_String_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setGooglePlayReceipt", "(Ljava/lang/String;Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetGooglePlayReceipt (string p0, string p1)
		{
			if (id_setGooglePlayReceipt_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setGooglePlayReceipt_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setGooglePlayReceipt", "(Ljava/lang/String;Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Both Java strings are created before the try, and slot order 0 then 1 follows the
			// descriptor.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setGooglePlayReceipt_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases both temporary strings once the call has returned or thrown.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Single-string setter bound to setItemAddedFrom.
		/// </summary>
		static IntPtr id_setItemAddedFrom_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setItemAddedFrom", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetItemAddedFrom (string p0)
		{
			if (id_setItemAddedFrom_Ljava_lang_String_ == IntPtr.Zero)
				id_setItemAddedFrom_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setItemAddedFrom", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setItemAddedFrom_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The level is declared as a string, so numeric levels must be formatted as text before
		/// the call.
		/// </summary>
		static IntPtr id_setLevel_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setLevel", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetLevel (string p0)
		{
			if (id_setLevel_Ljava_lang_String_ == IntPtr.Zero)
				id_setLevel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLevel", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setLevel_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Double setter bound to setMaxRatingValue. It is bound separately from SetRatingValue,
		/// and nothing here checks one value against the other.
		/// </summary>
		static IntPtr id_setMaxRatingValue_D;
		[global::Android.Runtime.Register ("setMaxRatingValue", "(D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetMaxRatingValue (double p0)
		{
			if (id_setMaxRatingValue_D == IntPtr.Zero)
				id_setMaxRatingValue_D = JNIEnv.GetMethodID (class_ref, "setMaxRatingValue", "(D)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setMaxRatingValue_D, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Single-string setter for the name, using the same path as SetAction.
		/// </summary>
		static IntPtr id_setName_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetName (string p0)
		{
			if (id_setName_Ljava_lang_String_ == IntPtr.Zero)
				id_setName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The order ID is a string and is passed unchanged through a temporary Java string.
		/// </summary>
		static IntPtr id_setOrderId_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setOrderId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetOrderId (string p0)
		{
			if (id_setOrderId_Ljava_lang_String_ == IntPtr.Zero)
				id_setOrderId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setOrderId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setOrderId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Single-string setter for setOrigin.
		/// </summary>
		static IntPtr id_setOrigin_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setOrigin", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetOrigin (string p0)
		{
			if (id_setOrigin_Ljava_lang_String_ == IntPtr.Zero)
				id_setOrigin_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setOrigin", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setOrigin_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// SetPayload has Bundle and JSONObject overloads. A bare null does not compile without a
		/// cast. This overload passes the Bundle by handle, so there is nothing to release.
		/// </summary>
		static IntPtr id_setPayload_Landroid_os_Bundle_;
		[global::Android.Runtime.Register ("setPayload", "(Landroid/os/Bundle;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetPayload (global::Android.OS.Bundle p0)
		{
			if (id_setPayload_Landroid_os_Bundle_ == IntPtr.Zero)
				id_setPayload_Landroid_os_Bundle_ = JNIEnv.GetMethodID (class_ref, "setPayload", "(Landroid/os/Bundle;)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setPayload_Landroid_os_Bundle_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// JSONObject overload of SetPayload; the same descriptor pattern as the Bundle version,
		/// with Lorg/json/JSONObject; as the argument.
		/// </summary>
		static IntPtr id_setPayload_Lorg_json_JSONObject_;
		[global::Android.Runtime.Register ("setPayload", "(Lorg/json/JSONObject;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetPayload (global::Org.Json.JSONObject p0)
		{
			if (id_setPayload_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_setPayload_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "setPayload", "(Lorg/json/JSONObject;)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setPayload_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Double setter for the price. Integer prices widen implicitly, e.g. SetPrice(10) sends
		/// 10.0.
		/// </summary>
		static IntPtr id_setPrice_D;
		[global::Android.Runtime.Register ("setPrice", "(D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetPrice (double p0)
		{
			if (id_setPrice_D == IntPtr.Zero)
				id_setPrice_D = JNIEnv.GetMethodID (class_ref, "setPrice", "(D)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setPrice_D, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The quantity is a double, so fractional values such as 0.5 reach Java as given.
		/// </summary>
		static IntPtr id_setQuantity_D;
		[global::Android.Runtime.Register ("setQuantity", "(D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetQuantity (double p0)
		{
			if (id_setQuantity_D == IntPtr.Zero)
				id_setQuantity_D = JNIEnv.GetMethodID (class_ref, "setQuantity", "(D)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setQuantity_D, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Double setter for setRatingValue, independent of SetMaxRatingValue in managed code.
		/// </summary>
		static IntPtr id_setRatingValue_D;
		[global::Android.Runtime.Register ("setRatingValue", "(D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetRatingValue (double p0)
		{
			if (id_setRatingValue_D == IntPtr.Zero)
				id_setRatingValue_D = JNIEnv.GetMethodID (class_ref, "setRatingValue", "(D)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setRatingValue_D, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Single-string setter for the receipt ID.
		/// </summary>
		static IntPtr id_setReceiptId_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setReceiptId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetReceiptId (string p0)
		{
			if (id_setReceiptId_Ljava_lang_String_ == IntPtr.Zero)
				id_setReceiptId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReceiptId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setReceiptId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Sends one string to setReferralFrom through the usual convert, call and release steps.
		/// </summary>
		static IntPtr id_setReferralFrom_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setReferralFrom", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetReferralFrom (string p0)
		{
			if (id_setReferralFrom_Ljava_lang_String_ == IntPtr.Zero)
				id_setReferralFrom_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setReferralFrom", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setReferralFrom_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Single-string setter for setRegistrationMethod; the text is not checked against any
		/// list.
		/// </summary>
		static IntPtr id_setRegistrationMethod_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setRegistrationMethod", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetRegistrationMethod (string p0)
		{
			if (id_setRegistrationMethod_Ljava_lang_String_ == IntPtr.Zero)
				id_setRegistrationMethod_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setRegistrationMethod", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setRegistrationMethod_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The results are one string; a caller with several values must combine them before the
		/// call.
		/// </summary>
		static IntPtr id_setResults_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setResults", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetResults (string p0)
		{
			if (id_setResults_Ljava_lang_String_ == IntPtr.Zero)
				id_setResults_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setResults", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setResults_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The score is a string, unlike the double rating setters, so numeric scores are formatted
		/// by the caller.
		/// </summary>
		static IntPtr id_setScore_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setScore", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetScore (string p0)
		{
			if (id_setScore_Ljava_lang_String_ == IntPtr.Zero)
				id_setScore_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setScore", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setScore_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Single-string setter for the search term, released in the finally after the call.
		/// </summary>
		static IntPtr id_setSearchTerm_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setSearchTerm", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetSearchTerm (string p0)
		{
			if (id_setSearchTerm_Ljava_lang_String_ == IntPtr.Zero)
				id_setSearchTerm_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSearchTerm", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setSearchTerm_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Double setter for setSpatialX. The X, Y and Z setters are bound independently, and no
		/// managed step groups them.
		/// </summary>
		static IntPtr id_setSpatialX_D;
		[global::Android.Runtime.Register ("setSpatialX", "(D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetSpatialX (double p0)
		{
			if (id_setSpatialX_D == IntPtr.Zero)
				id_setSpatialX_D = JNIEnv.GetMethodID (class_ref, "setSpatialX", "(D)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setSpatialX_D, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Double setter for setSpatialY, with its own cached ID.
		/// </summary>
		static IntPtr id_setSpatialY_D;
		[global::Android.Runtime.Register ("setSpatialY", "(D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetSpatialY (double p0)
		{
			if (id_setSpatialY_D == IntPtr.Zero)
				id_setSpatialY_D = JNIEnv.GetMethodID (class_ref, "setSpatialY", "(D)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setSpatialY_D, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Double setter for setSpatialZ. Like the other double setters, it has no local references
		/// to release.
		/// </summary>
		static IntPtr id_setSpatialZ_D;
		[global::Android.Runtime.Register ("setSpatialZ", "(D)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetSpatialZ (double p0)
		{
			if (id_setSpatialZ_D == IntPtr.Zero)
				id_setSpatialZ_D = JNIEnv.GetMethodID (class_ref, "setSpatialZ", "(D)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setSpatialZ_D, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// String overload of SetStartDate; it pairs with the Date overload below and follows the
		/// same rules as SetDate.
		/// </summary>
		static IntPtr id_setStartDate_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setStartDate", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetStartDate (string p0)
		{
			if (id_setStartDate_Ljava_lang_String_ == IntPtr.Zero)
				id_setStartDate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setStartDate", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setStartDate_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Date overload of SetStartDate, passed by handle with no cleanup.
		/// </summary>
		static IntPtr id_setStartDate_Ljava_util_Date_;
		[global::Android.Runtime.Register ("setStartDate", "(Ljava/util/Date;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetStartDate (global::Java.Util.Date p0)
		{
			if (id_setStartDate_Ljava_util_Date_ == IntPtr.Zero)
				id_setStartDate_Ljava_util_Date_ = JNIEnv.GetMethodID (class_ref, "setStartDate", "(Ljava/util/Date;)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setStartDate_Ljava_util_Date_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// The parameter is a string, not a boolean, and its text reaches Java unchanged.
		/// </summary>
		static IntPtr id_setSuccess_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setSuccess", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetSuccess (string p0)
		{
			if (id_setSuccess_Ljava_lang_String_ == IntPtr.Zero)
				id_setSuccess_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSuccess", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setSuccess_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// SetUri has Uri and string overloads, so SetUri(null) needs a cast. This one passes the
		/// Android.Net.Uri by handle.
		/// </summary>
		static IntPtr id_setUri_Landroid_net_Uri_;
		[global::Android.Runtime.Register ("setUri", "(Landroid/net/Uri;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetUri (global::Android.Net.Uri p0)
		{
			if (id_setUri_Landroid_net_Uri_ == IntPtr.Zero)
				id_setUri_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "setUri", "(Landroid/net/Uri;)Lcom/valnolor/events/Event;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setUri_Landroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// String overload of SetUri. The text is copied into a Java string; no managed parsing
		/// into a Uri takes place.
		/// </summary>
		static IntPtr id_setUri_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setUri", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetUri (string p0)
		{
			if (id_setUri_Ljava_lang_String_ == IntPtr.Zero)
				id_setUri_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setUri", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setUri_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Single-string setter for the user ID.
		/// </summary>
		static IntPtr id_setUserId_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setUserId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetUserId (string p0)
		{
			if (id_setUserId_Ljava_lang_String_ == IntPtr.Zero)
				id_setUserId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setUserId", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setUserId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Single-string setter for the user name, using the same path as SetName.
		/// </summary>
		static IntPtr id_setUserName_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setUserName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetUserName (string p0)
		{
			if (id_setUserName_Ljava_lang_String_ == IntPtr.Zero)
				id_setUserName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setUserName", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setUserName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Another string-typed setter; the value is passed as text, not as a boolean.
		/// </summary>
		static IntPtr id_setValidated_Ljava_lang_String_;
		[global::Android.Runtime.Register ("setValidated", "(Ljava/lang/String;)Lcom/valnolor/events/Event;", "")]
		public unsafe global::Com.Valnolor.Events.Event SetValidated (string p0)
		{
			if (id_setValidated_Ljava_lang_String_ == IntPtr.Zero)
				id_setValidated_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setValidated", "(Ljava/lang/String;)Lcom/valnolor/events/Event;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.Event __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.Event> (JNIEnv.CallObjectMethod  (Handle, id_setValidated_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Replaces the managed ToString with the Java object's toString, so string interpolation
		/// or logging of an Event shows the Java text. The override is sealed, so subclasses cannot
		/// replace it.
		/// </summary>
		static IntPtr id_toString;
		[global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "")]
		public override sealed unsafe string ToString ()
		{
			if (id_toString == IntPtr.Zero)
				id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
			// The Java method takes no arguments, so no buffer is built. GetString turns the
			// returned local reference into a managed string, and TransferLocalRef has it release
			// that reference.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
		}

	}
}
