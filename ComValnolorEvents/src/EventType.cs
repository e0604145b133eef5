/*
 * Exposes fifteen constants of the Java enum com.valnolor.events.EventType to C# as static
 * properties, along with wrappers for the enum's toString, valueOf and values methods. Every
 * member starts from class_ref, which finds the Java class. It then looks up a JNI field or method
 * ID once and keeps it in a static IntPtr that starts at zero. Each read of a constant fetches the
 * static field again from Java and wraps the returned reference with GetObject, so this type holds
 * no managed copy of the constants. The only constructor is internal and wraps an existing Java
 * reference.
 */
using System;
using Android.Runtime;
using JavaObject = Java.Lang.Object;

namespace Com.Valnolor.Events
{
	// Metadata.xml XPath enum reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']"
	[global::Android.Runtime.RegisterAttribute("com/valnolor/events/EventType", DoNotGenerateAcw=true)]
	public sealed class EventType : global::Java.Lang.Enum {
		/// <summary>
		/// JNI field IDs for the constants, one per property below. IntPtr.Zero means the ID has
		/// not been looked up yet, and the getter fills it on first use. A field ID stays valid
		/// while the Java class is loaded, so the stored value serves every later read.
		/// </summary>
		private static global::System.IntPtr ACHIEVEMENT_jfieldId;
		private static global::System.IntPtr ADD_TO_CART_jfieldId;
		private static global::System.IntPtr ADD_TO_WISH_LIST_jfieldId;
		private static global::System.IntPtr AD_VIEW_jfieldId;
		private static global::System.IntPtr CHECKOUT_START_jfieldId;
		private static global::System.IntPtr DEEP_LINK_jfieldId;
		private static global::System.IntPtr LEVEL_COMPLETE_jfieldId;
		private static global::System.IntPtr PURCHASE_jfieldId;
		private static global::System.IntPtr PUSH_OPENED_jfieldId;
		private static global::System.IntPtr PUSH_RECEIVED_jfieldId;
		private static global::System.IntPtr RATING_jfieldId;
		private static global::System.IntPtr REGISTRATION_COMPLETE_jfieldId;
		private static global::System.IntPtr SEARCH_jfieldId;
		private static global::System.IntPtr TUTORIAL_COMPLETE_jfieldId;
		private static global::System.IntPtr VIEW_jfieldId;
		/// <summary>
		/// Passed by ref to JNIEnv.FindClass in class_ref, so the class it finds can be kept here
		/// and reused instead of searched for on each access.
		/// </summary>
		internal static IntPtr java_class_handle;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='ACHIEVEMENT']"
		[Register ("ACHIEVEMENT")]
		public static global::Com.Valnolor.Events.EventType Achievement {
			get {
				// Lazy lookup: the first read of Achievement resolves the field by its Java name
				// and type signature, and later reads go straight to fetching the value. Two
				// threads racing here would both resolve the same ID, so the stored result is the
				// same either way.
				if (ACHIEVEMENT_jfieldId == IntPtr.Zero)
					ACHIEVEMENT_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "ACHIEVEMENT", "Lcom/valnolor/events/EventType;");
				// Reads the static field afresh on every access, and the result is a JNI local
				// reference.
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, ACHIEVEMENT_jfieldId);
				// TransferLocalRef hands the local reference to GetObject, which becomes
				// responsible for it, so the getter must not delete it itself. Every other
				// constant getter follows this same three-step pattern with its own field name and
				// ID slot.
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='ADD_TO_CART']"
		[Register ("ADD_TO_CART")]
		public static global::Com.Valnolor.Events.EventType AddToCart {
			get {
				if (ADD_TO_CART_jfieldId == IntPtr.Zero)
					ADD_TO_CART_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "ADD_TO_CART", "Lcom/valnolor/events/EventType;");
				// GetStaticObjectField is the right variant because the signature declares the
				// field as a reference to an EventType instance, not a primitive.
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, ADD_TO_CART_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='ADD_TO_WISH_LIST']"
		[Register ("ADD_TO_WISH_LIST")]
		public static global::Com.Valnolor.Events.EventType AddToWishList {
			get {
				if (ADD_TO_WISH_LIST_jfieldId == IntPtr.Zero)
					ADD_TO_WISH_LIST_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "ADD_TO_WISH_LIST", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, ADD_TO_WISH_LIST_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='AD_VIEW']"
		[Register ("AD_VIEW")]
		public static global::Com.Valnolor.Events.EventType AdView {
			get {
				if (AD_VIEW_jfieldId == IntPtr.Zero)
					AD_VIEW_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "AD_VIEW", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, AD_VIEW_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='CHECKOUT_START']"
		[Register ("CHECKOUT_START")]
		public static global::Com.Valnolor.Events.EventType CheckoutStart {
			get {
				if (CHECKOUT_START_jfieldId == IntPtr.Zero)
					CHECKOUT_START_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "CHECKOUT_START", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, CHECKOUT_START_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='DEEP_LINK']"
		[Register ("DEEP_LINK")]
		public static global::Com.Valnolor.Events.EventType DeepLink {
			get {
				if (DEEP_LINK_jfieldId == IntPtr.Zero)
					DEEP_LINK_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "DEEP_LINK", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, DEEP_LINK_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='LEVEL_COMPLETE']"
		[Register ("LEVEL_COMPLETE")]
		public static global::Com.Valnolor.Events.EventType LevelComplete {
			get {
				if (LEVEL_COMPLETE_jfieldId == IntPtr.Zero)
					LEVEL_COMPLETE_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "LEVEL_COMPLETE", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, LEVEL_COMPLETE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='PURCHASE']"
		[Register ("PURCHASE")]
		public static global::Com.Valnolor.Events.EventType Purchase {
			get {
				if (PURCHASE_jfieldId == IntPtr.Zero)
					PURCHASE_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "PURCHASE", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, PURCHASE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='PUSH_OPENED']"
		[Register ("PUSH_OPENED")]
		public static global::Com.Valnolor.Events.EventType PushOpened {
			get {
				// JNI matches on the Java name PUSH_OPENED, and the C# property name PushOpened
				// plays no part in the lookup. Renaming the property leaves the lookup unchanged,
				// while changing the string breaks it.
				if (PUSH_OPENED_jfieldId == IntPtr.Zero)
					PUSH_OPENED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "PUSH_OPENED", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, PUSH_OPENED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='PUSH_RECEIVED']"
		[Register ("PUSH_RECEIVED")]
		public static global::Com.Valnolor.Events.EventType PushReceived {
			get {
				if (PUSH_RECEIVED_jfieldId == IntPtr.Zero)
					PUSH_RECEIVED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "PUSH_RECEIVED", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, PUSH_RECEIVED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='RATING']"
		[Register ("RATING")]
		public static global::Com.Valnolor.Events.EventType Rating {
			get {
				if (RATING_jfieldId == IntPtr.Zero)
					RATING_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "RATING", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, RATING_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='REGISTRATION_COMPLETE']"
		[Register ("REGISTRATION_COMPLETE")]
		public static global::Com.Valnolor.Events.EventType RegistrationComplete {
			get {
				if (REGISTRATION_COMPLETE_jfieldId == IntPtr.Zero)
					REGISTRATION_COMPLETE_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "REGISTRATION_COMPLETE", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, REGISTRATION_COMPLETE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='SEARCH']"
		[Register ("SEARCH")]
		public static global::Com.Valnolor.Events.EventType Search {
			get {
				if (SEARCH_jfieldId == IntPtr.Zero)
					SEARCH_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "SEARCH", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, SEARCH_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='TUTORIAL_COMPLETE']"
		[Register ("TUTORIAL_COMPLETE")]
		public static global::Com.Valnolor.Events.EventType TutorialComplete {
			get {
				if (TUTORIAL_COMPLETE_jfieldId == IntPtr.Zero)
					TUTORIAL_COMPLETE_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "TUTORIAL_COMPLETE", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, TUTORIAL_COMPLETE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/field[@name='VIEW']"
		[Register ("VIEW")]
		public static global::Com.Valnolor.Events.EventType View {
			get {
				// Nothing is resolved until a getter runs. If the Java enum had no field with this
				// name and signature, the failure would appear on the first read of View, not when
				// the type loads.
				if (VIEW_jfieldId == IntPtr.Zero)
					VIEW_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "VIEW", "Lcom/valnolor/events/EventType;");
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, VIEW_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Every lookup in this type starts here. The class name uses slashes, the JNI form of
		/// com.valnolor.events.EventType.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/valnolor/events/EventType", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds. The base uses them when dispatching calls on the
		/// wrapped object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (EventType); }
		}

		/// <summary>
		/// Wraps an existing Java reference, and transfer states whether the wrapper takes over
		/// that reference. Because it is internal, outside code obtains instances only through the
		/// static members.
		/// </summary>
		internal EventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID for toString, looked up on the first call in the same way as the field IDs.
		/// </summary>
		static IntPtr id_toString;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "")]
		public sealed override string ToString ()
		{
			if (id_toString == IntPtr.Zero)
				id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
			// Calls toString on the wrapped Java object through Handle and converts the returned
			// Java string. TransferLocalRef lets GetString release the local reference after
			// copying it. The Java class declares its own toString, so do not assume the text
			// equals the constant name or the C# property name.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/valnolor/events/EventType;", "")]
		public static unsafe global::Com.Valnolor.Events.EventType ValueOf (string p0)
		{
			// valueOf finds a constant by its Java name, and the match is case-sensitive.
			// ValueOf("PURCHASE") yields the same constant as the Purchase property, while
			// ValueOf("Purchase") matches nothing and Java's valueOf rejects it.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/valnolor/events/EventType;");
			// The managed string is copied into a new Java string, a local reference that this
			// method owns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// stackalloc keeps the single JNI argument on the stack, which is why the method
				// is unsafe. The buffer lives only for this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Valnolor.Events.EventType __ret = global::Java.Lang.Object.GetObject<global::Com.Valnolor.Events.EventType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Runs whether the call returned or threw, so the Java string created above is
				// always released. The result is a separate reference that GetObject has already
				// taken over, so deleting the string does not affect it.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valnolor.events']/enum[@name='EventType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/valnolor/events/EventType;", "")]
		public static global::Com.Valnolor.Events.EventType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/valnolor/events/EventType;");
			// values returns a new Java array of all constants in declaration order. GetArray
			// converts it to a managed EventType[] and, through TransferLocalRef, releases the
			// array reference. The cast is needed because GetArray returns a general Array.
			return (global::Com.Valnolor.Events.EventType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Valnolor.Events.EventType));
		}

	}
}
