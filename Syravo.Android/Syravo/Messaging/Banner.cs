/*
 * Wraps the Java class syravo/messaging/Banner and its nested Builder and Duration types, so
 * managed code can read a banner's button text, label, position and duration through JNI calls. A
 * banner is made by constructing a Builder with a label, optionally calling WithButtonText and
 * SetDuration, and then calling Build. Each of those calls crosses into Java and wraps the
 * reference that comes back. Each overridable member pairs a managed method that calls Java with a
 * static n_ callback that Java reaches through a lazily cached delegate. Through that callback, a
 * managed override is also what Java sees.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner']"
	[global::Android.Runtime.Register ("syravo/messaging/Banner", DoNotGenerateAcw=true)]
	public class Banner : global::Java.Lang.Object {
		/// <summary>
		/// Per-class JNI lookup table keyed by the Java class name. Every method call, field read
		/// and threshold property below goes through it, so the name must match the Java class
		/// exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Banner", typeof (Banner));

		internal static IntPtr class_ref {
			// Raw JNI class handle for syravo/messaging/Banner, exposed internally for other
			// wrapper code that needs the class reference rather than an instance.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returning the static table lets base-class code resolve members against this Java class
		/// rather than against a parent class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the runtime the Java class and managed type that
		/// this wrapper binds. The runtime compares them with an instance's actual type when it
		/// decides how calls are dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. The transfer value says
		/// whether this wrapper takes over the given reference and releases it later.
		/// </summary>
		protected Banner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Delegate for Java-to-managed calls of getButtonText. It is created on the first request
		/// in GetGetButtonTextHandler and reused after that.
		/// </summary>
		static Delegate cb_getButtonText;

		public virtual unsafe string ButtonText {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner']/method[@name='getButtonText' and count(parameter)=0]"
			[Register ("getButtonText", "()Ljava/lang/String;", "GetGetButtonTextHandler")]
			get {
				// Calls getButtonText on the Java object and converts the returned jstring.
				// TransferLocalRef hands the local reference to the conversion, so it is released
				// once the text is copied into a managed string.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getButtonText.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Named in the Register attribute above, so the runtime asks it for the callback when
		/// binding the Java method. The delegate type Func&lt;IntPtr, IntPtr, IntPtr&gt; must match
		/// the shape of n_GetButtonText: env, this, and the return value.
		/// </summary>
		static Delegate GetGetButtonTextHandler ()
		{
			if (cb_getButtonText == null)
				cb_getButtonText = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetButtonText);
			return cb_getButtonText;
		}

		/// <summary>
		/// Runs when Java calls getButtonText. It finds the managed peer for native__this without
		/// taking ownership of that reference, reads ButtonText (possibly an override) and returns
		/// a new Java string to the caller.
		/// </summary>
		static IntPtr n_GetButtonText (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (Java.Lang.Object.GetObject<Syravo.Messaging.Banner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ButtonText);
		}

		static Delegate cb_getLabel;

		public virtual unsafe string Label {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner']/method[@name='getLabel' and count(parameter)=0]"
			[Register ("getLabel", "()Ljava/lang/String;", "GetGetLabelHandler")]
			get {
				// Same steps as ButtonText with the getLabel signature. The name-and-descriptor
				// string must match the Java method exactly, or the method lookup fails at the
				// first call.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getLabel.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetLabelHandler ()
		{
			if (cb_getLabel == null)
				cb_getLabel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLabel);
			return cb_getLabel;
		}

		static IntPtr n_GetLabel (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (Java.Lang.Object.GetObject<Syravo.Messaging.Banner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Label);
		}

		static Delegate cb_getPosition;

		public virtual unsafe Java.Lang.Enum Position {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner']/method[@name='getPosition' and count(parameter)=0]"
			[Register ("getPosition", "()Ljava/lang/Enum;", "GetGetPositionHandler")]
			get {
				// Position is typed only as Java.Lang.Enum, so this signature does not fix which
				// enum the returned constant belongs to. Callers cast it if they need a concrete
				// type.
				return global::Java.Lang.Object.GetObject<Java.Lang.Enum> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getPosition.()Ljava/lang/Enum;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetPositionHandler ()
		{
			if (cb_getPosition == null)
				cb_getPosition = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPosition);
			return cb_getPosition;
		}

		static IntPtr n_GetPosition (IntPtr jnienv, IntPtr native__this)
		{
			// ToLocalJniHandle produces a new local reference to the Java object behind the
			// managed result, which is the form JNI expects as a return value.
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Syravo.Messaging.Banner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Position);
		}

		static Delegate cb_getDuration;

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner']/method[@name='getDuration' and count(parameter)=0]"
		[Register ("getDuration", "()Lsyravo/messaging/Banner$Duration;", "GetGetDurationHandler")]
		public virtual unsafe global::Syravo.Messaging.Banner.Duration GetDuration ()
		{
			// A method rather than a property, but it follows the same call-and-wrap steps. The
			// returned local reference becomes a Duration wrapper that owns it.
			return global::Java.Lang.Object.GetObject<Syravo.Messaging.Banner.Duration> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDuration.()Lsyravo/messaging/Banner$Duration;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetGetDurationHandler ()
		{
			if (cb_getDuration == null)
				cb_getDuration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDuration);
			return cb_getDuration;
		}

		static IntPtr n_GetDuration (IntPtr jnienv, IntPtr native__this)
		{
			// Mirrors n_GetPosition, but calls GetDuration so that an override of that method is
			// what Java receives.
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Syravo.Messaging.Banner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GetDuration ());
		}

		[Register ("syravo/messaging/Banner$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Separate lookup table for the nested Java class. The $ form is the JNI name of a
			/// nested class, so it must stay Banner$Builder.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Banner$Builder", typeof (Builder));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Builder reference that came from Java instead of creating a new one.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner.Builder']/constructor[@name='Banner.Builder' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe Builder (string label) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// JNI constructor descriptor: one String argument and a void return. The same id
				// is passed to both creation steps below.
				const string __id = "(Ljava/lang/String;)V";

				// A non-zero handle means a Java object is already attached to this wrapper.
				// Returning keeps that object instead of creating a second one and replacing it.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// The label becomes a local Java string reference. It is deleted in the finally
				// block whether or not construction throws.
				IntPtr native_label = JNIEnv.NewString (label);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_label);
					// StartCreateInstance creates the Java object for this instance's runtime
					// type, or only allocates it for a managed subclass. SetHandle attaches the
					// returned local reference to this wrapper. FinishCreateInstance then
					// completes construction with the same arguments, so the wrapper already owns
					// the object when construction ends.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_label);
				}
			}

			/// <summary>
			/// Cached delegates for the three overridable Builder methods. Each is filled once by
			/// its matching Get...Handler method.
			/// </summary>
			static Delegate cb_build;
			static Delegate cb_setDuration_Lsyravo_messaging_Banner_Duration_;
			static Delegate cb_withButtonText_Ljava_lang_String_;

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lsyravo/messaging/Banner;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Messaging.Banner Build ()
			{
				// Calls Java build() and wraps the resulting Banner, taking ownership of the
				// returned local reference.
				return global::Java.Lang.Object.GetObject<Syravo.Messaging.Banner> (_members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lsyravo/messaging/Banner;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// Callback that lets Java reach a managed override of Build. The managed Banner is
				// turned back into a local reference for the Java caller.
				return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Syravo.Messaging.Banner.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Build ());
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner.Builder']/method[@name='setDuration' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Banner.Duration']]"
			[Register ("setDuration", "(Lsyravo/messaging/Banner$Duration;)Lsyravo/messaging/Banner$Builder;", "GetSetDuration_Lsyravo_messaging_Banner_Duration_Handler")]
			public virtual unsafe global::Syravo.Messaging.Banner.Builder SetDuration (global::Syravo.Messaging.Banner.Duration? duration)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null duration is passed to Java as a null reference (IntPtr.Zero), so Java
					// receives null and decides how to treat it.
					__args [0] = new JniArgumentValue (duration is null ? IntPtr.Zero : ((global::Java.Lang.Object) duration).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setDuration.(Lsyravo/messaging/Banner$Duration;)Lsyravo/messaging/Banner$Builder;", this, __args);
					// The result is wrapped from whatever reference Java returns. A chain such as
					// new Builder(label).SetDuration(Duration.Short).Build() works only if Java
					// returns a builder here.
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.Banner.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the managed Duration wrapper reachable until the Java call returns, so
					// its handle stays valid while only the raw IntPtr is in use.
					GC.KeepAlive (duration);
				}
			}

			static Delegate GetSetDuration_Lsyravo_messaging_Banner_Duration_Handler ()
			{
				if (cb_setDuration_Lsyravo_messaging_Banner_Duration_ == null)
					cb_setDuration_Lsyravo_messaging_Banner_Duration_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDuration_Lsyravo_messaging_Banner_Duration_);
				return cb_setDuration_Lsyravo_messaging_Banner_Duration_;
			}

			static IntPtr n_SetDuration_Lsyravo_messaging_Banner_Duration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_duration)
			{
				global::Syravo.Messaging.Banner.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Banner.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The incoming duration may be null. It is wrapped without taking ownership
				// because the reference belongs to the Java caller.
				global::Syravo.Messaging.Banner.Duration? duration = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Banner.Duration> (native_duration, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.SetDuration (duration));
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner.Builder']/method[@name='withButtonText' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withButtonText", "(Ljava/lang/String;)Lsyravo/messaging/Banner$Builder;", "GetWithButtonText_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Messaging.Banner.Builder WithButtonText (string buttonText)
			{
				// Converted to a local Java string before the call and deleted in finally, so the
				// reference is freed even if the Java method throws.
				IntPtr native_buttonText = JNIEnv.NewString (buttonText);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_buttonText);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withButtonText.(Ljava/lang/String;)Lsyravo/messaging/Banner$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<Syravo.Messaging.Banner.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_buttonText);
				}
			}

			static Delegate GetWithButtonText_Ljava_lang_String_Handler ()
			{
				if (cb_withButtonText_Ljava_lang_String_ == null)
					cb_withButtonText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithButtonText_Ljava_lang_String_);
				return cb_withButtonText_Ljava_lang_String_;
			}

			static IntPtr n_WithButtonText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_buttonText)
			{
				global::Syravo.Messaging.Banner.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Banner.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the Java string argument into a managed string without deleting the
				// caller's reference.
				string? buttonText = JNIEnv.GetString (native_buttonText, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle ( __this.WithButtonText (buttonText));
			}
		}

		/// <summary>
		/// Wrapper for the Java enum Banner$Duration. Outside this assembly, instances come only
		/// from Java through the constants, ValueOf or Values, because the constructor is internal.
		/// </summary>
		[global::Android.Runtime.Register ("syravo/messaging/Banner$Duration", DoNotGenerateAcw=true)]
		public sealed class Duration : global::Java.Lang.Enum {

			[global::Android.Runtime.Register ("INDEFINITE")]
			public static global::Syravo.Messaging.Banner.Duration Indefinite {
				get {
					// Reads the static INDEFINITE field from Java on every access instead of
					// caching it. The ! tells the compiler that the wrapped value is non-null.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Banner.Duration> (_members.StaticFields.GetObjectValue ("INDEFINITE.Lsyravo/messaging/Banner$Duration;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("SHORT")]
			public static global::Syravo.Messaging.Banner.Duration Short {
				get {
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Banner.Duration> (_members.StaticFields.GetObjectValue ("SHORT.Lsyravo/messaging/Banner$Duration;").Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Declared after the constants, but C# initializes static fields before any static
			/// member reads them, so the properties above always find it set.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Banner$Duration", typeof (Duration));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal Duration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner$Duration']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/messaging/Banner$Duration;", "")]
			public static unsafe global::Syravo.Messaging.Banner.Duration ValueOf (string name)
			{
				// The name becomes a local Java string that is freed in finally. A Java enum's
				// valueOf matches exact constant names: ValueOf("SHORT") yields the same constant
				// as Short, while "short" matches nothing and the Java call throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsyravo/messaging/Banner$Duration;", __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Banner.Duration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Banner$Duration']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lsyravo/messaging/Banner$Duration;", "")]
			public new static unsafe global::Syravo.Messaging.Banner.Duration[] Values ()
			{
				// values() returns a Java array holding every constant in declaration order.
				// GetArray copies it into a managed Duration[] and takes ownership of the local
				// array reference.
				return (global::Syravo.Messaging.Banner.Duration[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lsyravo/messaging/Banner$Duration;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Messaging.Banner.Duration));
			}
		}
	}
}
