#pragma warning disable 1591

	namespace Syravo.Messaging {
		using System;
		using Android.Runtime;
		using Java.Interop;
		
		[global::Android.Runtime.Register ("syravo/messaging/TimestampFactory_Factory", DoNotGenerateAcw=true)]
		public sealed partial class TimestampFactory_Factory : global::Java.Lang.Object, global::Dagger.Internal.IFactory, global::Javax.Inject.IProvider {
			/// <summary>
			/// Returns the Java class handle resolved by _members. The new modifier hides the
			/// class_ref inherited from Java.Lang.Object, so code in this assembly gets
			/// TimestampFactory_Factory's class instead.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Makes the base class route every lookup through this type's own member table, so
			/// calls resolve against syravo/messaging/TimestampFactory_Factory rather than
			/// java/lang/Object.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// With ThresholdType, tells the Java.Lang.Object base which Java class and managed
			/// type this wrapper corresponds to, so it can tell a plain instance from one of a
			/// managed subclass.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object, and transfer says whether the peer takes ownership of
			/// the reference. It is internal because the class is sealed, whereas the other
			/// wrappers expose it as protected for subclasses.
			/// </summary>
			internal TimestampFactory_Factory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			/// <summary>
			/// Static and shared by every instance. It names the same Java class as the Register
			/// attribute above.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/TimestampFactory_Factory", typeof (TimestampFactory_Factory));

			[global::Android.Runtime.Register (".ctor", "(Ljavax/inject/Provider;)V", "")]
			public unsafe TimestampFactory_Factory (global::Javax.Inject.IProvider contextProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero Handle means this peer is being built for a Java object that already
				// exists, so no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null provider becomes IntPtr.Zero and reaches Java as null. A non-null
					// provider must derive from Java.Lang.Object, or the cast throws
					// InvalidCastException.
					__args [0] = new JniArgumentValue (contextProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
					// StartCreateInstance is given GetType() so that a managed subclass gets its
					// own Java type. SetHandle must come before FinishCreateInstance, binding the
					// returned local reference to this peer and taking ownership of it.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljavax/inject/Provider;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljavax/inject/Provider;)V", this, __args);
				} finally {
					// Keeps the provider, and so its handle, from being collected while Java still
					// uses the raw pointer. The finally runs this even when the Java constructor
					// throws.
					global::System.GC.KeepAlive (contextProvider);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='TimestampFactory_Factory']/method[@name='create' and count(parameter)=1 and parameter[1][@type='javax.inject.Provider']]"
			[global::Android.Runtime.Register ("create", "(Ljavax/inject/Provider;)Lsyravo/messaging/TimestampFactory_Factory;", "")]
			public static unsafe global::Syravo.Messaging.TimestampFactory_Factory Create (global::Javax.Inject.IProvider contextProvider)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (contextProvider == null ? IntPtr.Zero : ((global::Java.Lang.Object) contextProvider).Handle);
					// Calls the static Java factory. The method is found by the
					// "create.(signature)" key, so renaming the C# method does not change which
					// Java method runs.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljavax/inject/Provider;)Lsyravo/messaging/TimestampFactory_Factory;", __args);
					// GetObject takes over the returned local reference and gives back the
					// matching managed peer, or null if Java returned null.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.TimestampFactory_Factory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (contextProvider);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='TimestampFactory_Factory']/method[@name='get' and count(parameter)=0]"
			[global::Android.Runtime.Register ("get", "()Ljava/lang/Object;", "")]
			public unsafe global::Java.Lang.Object Get ()
			{
				// InvokeAbstractObjectMethod dispatches get() on the Java object. The result is
				// typed only as Java.Lang.Object, so callers need JavaCast to reach the provided
				// type.
				global::Java.Lang.Object __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeAbstractObjectMethod ("get.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='TimestampFactory_Factory']/method[@name='newInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[global::Android.Runtime.Register ("newInstance", "(Landroid/content/Context;)Ljava/lang/Object;", "")]
			public static unsafe global::Java.Lang.Object NewInstance (global::Android.Content.Context context)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// Static call that takes a Context and returns an untyped Java object; a null
					// context is passed to Java as null.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("newInstance.(Landroid/content/Context;)Ljava/lang/Object;", __args);
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					GC.KeepAlive (context);
				}
			}

		}
		
		[global::Android.Runtime.Register ("syravo/messaging/Typing", DoNotGenerateAcw=true)]
		public partial class Typing : global::Java.Lang.Object {
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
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
			/// Used by the runtime to wrap an existing Java Typing object; protected so managed
			/// subclasses can chain to it.
			/// </summary>
			protected Typing (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Typing", typeof (Typing));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Typing']/constructor[@name='Typing' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register (".ctor", "(Z)V", "")]
			public unsafe Typing (bool isTyping) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// A bool is a plain value, so unlike reference arguments it needs no null check,
				// no handle and no KeepAlive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isTyping);
				// No try/finally is needed here, since nothing in this constructor has to be kept
				// alive or freed.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Z)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Z)V", this, __args);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Typing']/constructor[@name='Typing' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='syravo.messaging.AgentDetails']]"
			[global::Android.Runtime.Register (".ctor", "(ZLsyravo/messaging/AgentDetails;)V", "")]
			public unsafe Typing (bool isTyping, global::Syravo.Messaging.AgentDetails agentDetails) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (isTyping);
					__args [1] = new JniArgumentValue (agentDetails == null ? IntPtr.Zero : ((global::Java.Lang.Object) agentDetails).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(ZLsyravo/messaging/AgentDetails;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ZLsyravo/messaging/AgentDetails;)V", this, __args);
				} finally {
					// Only agentDetails needs KeepAlive; isTyping was copied into the argument
					// array.
					global::System.GC.KeepAlive (agentDetails);
				}
			}

			/// <summary>
			/// Cached delegate for the getAgentDetails callback, built on the first call to
			/// GetGetAgentDetailsHandler and reused afterwards.
			/// </summary>
			static Delegate cb_getAgentDetails;
#pragma warning disable 0169
			/// <summary>
			/// Named as the connector in the Register attribute on AgentDetails. The runtime calls
			/// it when binding Java's getAgentDetails to managed code for a managed subclass of
			/// Typing.
			/// </summary>
			static Delegate GetGetAgentDetailsHandler ()
			{
				if (cb_getAgentDetails == null)
					cb_getAgentDetails = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAgentDetails);
				return cb_getAgentDetails;
			}

			static IntPtr n_GetAgentDetails (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer is used because native__this is borrowed from the Java caller: the
				// peer is looked up, not given ownership of the reference.
				global::Syravo.Messaging.Typing __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Typing> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Goes through the virtual property so that a managed override runs.
				// ToLocalJniHandle returns a fresh local reference for Java, or IntPtr.Zero for
				// null.
				return JNIEnv.ToLocalJniHandle (__this.AgentDetails);
			}
#pragma warning restore 0169

			/// <summary>
			/// Same lazy caching as cb_getAgentDetails, for the isTyping callback.
			/// </summary>
			static Delegate cb_isTyping;
#pragma warning disable 0169
			static Delegate GetIsTypingHandler ()
			{
				if (cb_isTyping == null)
					cb_isTyping = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTyping);
				return cb_isTyping;
			}

			static bool n_IsTyping (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Typing __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Typing> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// A bool needs no conversion and is returned to Java directly.
				return __this.IsTyping;
			}
#pragma warning restore 0169

			public virtual unsafe global::Syravo.Messaging.AgentDetails AgentDetails {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Typing']/method[@name='getAgentDetails' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getAgentDetails", "()Lsyravo/messaging/AgentDetails;", "GetGetAgentDetailsHandler")]
				get {
					// InvokeVirtualObjectMethod calls getAgentDetails on the Java object. For an
					// instance of a managed subclass it calls the Java implementation
					// non-virtually, so a base.AgentDetails call from an override does not loop
					// back through n_GetAgentDetails.
					global::Syravo.Messaging.AgentDetails __ret = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.AgentDetails> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAgentDetails.()Lsyravo/messaging/AgentDetails;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
					return __ret;
				}
			}

			public virtual unsafe bool IsTyping {
				// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Typing']/method[@name='isTyping' and count(parameter)=0]"
				[global::Android.Runtime.Register ("isTyping", "()Z", "GetIsTypingHandler")]
				get {
					// Same dispatch as AgentDetails, returning the Java boolean as a C# bool.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isTyping.()Z", this, null);
				}
			}

		}
		
		[global::Android.Runtime.Register ("syravo/messaging/TypingEventDispatcher", DoNotGenerateAcw=true)]
		public partial class TypingEventDispatcher : global::Java.Lang.Object {
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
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
			/// Wraps an existing Java dispatcher; protected so managed subclasses can chain to it.
			/// </summary>
			protected TypingEventDispatcher (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/TypingEventDispatcher", typeof (TypingEventDispatcher));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='TypingEventDispatcher']/constructor[@name='TypingEventDispatcher' and count(parameter)=3 and parameter[1][@type='syravo.messaging.EventListener'] and parameter[2][@type='android.os.Handler'] and parameter[3][@type='syravo.messaging.EventFactory']]"
			[global::Android.Runtime.Register (".ctor", "(Lsyravo/messaging/EventListener;Landroid/os/Handler;Lsyravo/messaging/EventFactory;)V", "")]
			public unsafe TypingEventDispatcher (global::Syravo.Messaging.IEventListener eventListener, global::Android.OS.Handler handler, global::Syravo.Messaging.EventFactory eventFactory) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					// Each of the three references becomes IntPtr.Zero when null, and non-null
					// arguments must be Java.Lang.Object instances for the casts to succeed. The
					// order matches the signature: listener, Handler, factory.
					__args [0] = new JniArgumentValue (eventListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) eventListener).Handle);
					__args [1] = new JniArgumentValue (handler == null ? IntPtr.Zero : ((global::Java.Lang.Object) handler).Handle);
					__args [2] = new JniArgumentValue (eventFactory == null ? IntPtr.Zero : ((global::Java.Lang.Object) eventFactory).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/EventListener;Landroid/os/Handler;Lsyravo/messaging/EventFactory;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/EventListener;Landroid/os/Handler;Lsyravo/messaging/EventFactory;)V", this, __args);
				} finally {
					// All three arguments are kept alive, because each was passed to Java only as
					// a raw handle.
					global::System.GC.KeepAlive (eventListener);
					global::System.GC.KeepAlive (handler);
					global::System.GC.KeepAlive (eventFactory);
				}
			}

			/// <summary>
			/// Lazily created delegate for the onTyping callback, shared by every instance.
			/// </summary>
			static Delegate cb_onTyping;
#pragma warning disable 0169
			static Delegate GetOnTypingHandler ()
			{
				if (cb_onTyping == null)
					cb_onTyping = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnTyping);
				return cb_onTyping;
			}

			/// <summary>
			/// Entry point for Java calls to onTyping on an instance whose managed type overrides
			/// OnTyping. It finds the existing peer and calls the virtual method.
			/// </summary>
			static void n_OnTyping (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.TypingEventDispatcher __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.TypingEventDispatcher> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnTyping ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='TypingEventDispatcher']/method[@name='onTyping' and count(parameter)=0]"
			[global::Android.Runtime.Register ("onTyping", "()V", "GetOnTypingHandler")]
			public virtual unsafe void OnTyping ()
			{
				// Runs Java's onTyping with no arguments. As with the Typing properties, a managed
				// subclass calling base.OnTyping reaches the Java implementation.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onTyping.()V", this, null);
			}

		}
	}


	namespace Syravo.Messaging.UI {
		using System;
		using Android.Runtime;
		using Java.Interop;
		
		[global::Android.Runtime.Register ("syravo/messaging/ui/AttachmentsIndicator", DoNotGenerateAcw=true)]
		public partial class AttachmentsIndicator : global::Android.Widget.FrameLayout {
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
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
			/// Wraps an existing Java view; protected so managed subclasses can chain to it.
			/// </summary>
			protected AttachmentsIndicator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ui/AttachmentsIndicator", typeof (AttachmentsIndicator));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging.ui']/class[@name='AttachmentsIndicator']/constructor[@name='AttachmentsIndicator' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
			public unsafe AttachmentsIndicator (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero Handle means the Java view already exists and is only being wrapped,
				// so nothing new is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// This constructor and the three overloads below follow Android's View
					// constructor set: context, then attributes, a default style attribute and a
					// default style resource, each adding one argument to the JNI signature.
					__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (context);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging.ui']/class[@name='AttachmentsIndicator']/constructor[@name='AttachmentsIndicator' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
			[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
			public unsafe AttachmentsIndicator (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// A null attrs is sent to Java as null, and a non-null one must derive from
					// Java.Lang.Object for the cast to succeed.
					__args [1] = new JniArgumentValue (attrs == null ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (attrs);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging.ui']/class[@name='AttachmentsIndicator']/constructor[@name='AttachmentsIndicator' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
			public unsafe AttachmentsIndicator (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (attrs == null ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
					// The style attribute id is an int passed by value; in Android, zero means no
					// default style attribute is looked up.
					__args [2] = new JniArgumentValue (defStyleAttr);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
				} finally {
					// Only the reference arguments are kept alive; the int style value was copied
					// into the argument array.
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (attrs);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging.ui']/class[@name='AttachmentsIndicator']/constructor[@name='AttachmentsIndicator' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;II)V", "")]
			public unsafe AttachmentsIndicator (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (attrs == null ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
					__args [2] = new JniArgumentValue (defStyleAttr);
					// defStyleRes is copied the same way, and zero means no default style
					// resource.
					__args [3] = new JniArgumentValue (defStyleRes);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;II)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;II)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (context);
					global::System.GC.KeepAlive (attrs);
				}
			}

		}
		
		[global::Android.Runtime.Register ("syravo/messaging/ui/AvatarState", DoNotGenerateAcw=true)]
		public partial class AvatarState : global::Java.Lang.Object {
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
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
			/// Wraps an existing Java AvatarState; protected so managed subclasses can chain to it.
			/// </summary>
			protected AvatarState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ui/AvatarState", typeof (AvatarState));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging.ui']/class[@name='AvatarState']/constructor[@name='AvatarState' and count(parameter)=4 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.Integer']]"
			[global::Android.Runtime.Register (".ctor", "(Ljava/lang/Object;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Integer;)V", "")]
			public unsafe AvatarState (global::Java.Lang.Object uniqueIdentifier, string avatarLetter, string avatarUrl, global::Java.Lang.Integer avatarRes) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// NewString makes Java strings as JNI local references before the try. A null C#
				// string gives IntPtr.Zero, so Java sees null.
				IntPtr native_avatarLetter = JNIEnv.NewString (avatarLetter);
				IntPtr native_avatarUrl = JNIEnv.NewString (avatarUrl);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					// uniqueIdentifier may be any Java object; null passes through as null.
					__args [0] = new JniArgumentValue (uniqueIdentifier == null ? IntPtr.Zero : ((global::Java.Lang.Object) uniqueIdentifier).Handle);
					__args [1] = new JniArgumentValue (native_avatarLetter);
					__args [2] = new JniArgumentValue (native_avatarUrl);
					// avatarRes is a boxed java.lang.Integer, so unlike an int parameter it may be
					// null, which reaches Java as null.
					__args [3] = new JniArgumentValue (avatarRes == null ? IntPtr.Zero : ((global::Java.Lang.Object) avatarRes).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Object;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Integer;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Object;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Integer;)V", this, __args);
				} finally {
					// The two string local references belong to this constructor and are deleted
					// here whether or not construction succeeded. The wrapped arguments only need
					// KeepAlive, because their handles belong to their own peers.
					JNIEnv.DeleteLocalRef (native_avatarLetter);
					JNIEnv.DeleteLocalRef (native_avatarUrl);
					global::System.GC.KeepAlive (uniqueIdentifier);
					global::System.GC.KeepAlive (avatarRes);
				}
			}

		}
	}

#pragma warning restore 1591
