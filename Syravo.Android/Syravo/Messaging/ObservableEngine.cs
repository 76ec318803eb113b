/*
 * Binds the Java class syravo/messaging/ObservableEngine to an abstract managed type that
 * implements IEngine, so C# code can call it and C# subclasses can override it. Calls from C# go
 * through the static _members table, which resolves each Java method by its name and JNI signature
 * and then invokes it on this object's Java handle. Calls from Java into an overriding C# subclass
 * go the other way. Each Register attribute names a static Get...Handler method, which builds and
 * caches a delegate to an n_ method. That n_ method turns raw JNI handles back into managed
 * objects and calls the virtual or abstract member. The abstract members have no Java-calling body
 * here, and the companion invoker type supplies it.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Syravo.Messaging {
	/// <summary>
	/// DoNotGenerateAcw stops the build from emitting a Java callable wrapper, because the Java
	/// class named here already exists.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("syravo/messaging/ObservableEngine", DoNotGenerateAcw=true)]
	public abstract class ObservableEngine : global::Java.Lang.Object, global::Syravo.Messaging.IEngine {
		/// <summary>
		/// Hides the inherited class_ref so that code in this assembly gets the JNI class handle of
		/// ObservableEngine rather than that of java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base type compares these threshold values with the runtime type to pick virtual or
		/// non-virtual dispatch. When a managed subclass calls base, the call then reaches the Java
		/// implementation instead of looping back into the override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; the transfer value says
		/// whether this peer takes over the given reference.
		/// </summary>
		protected ObservableEngine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/constructor[@name='ObservableEngine' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ObservableEngine () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java instance was already attached before this body ran,
			// for example when Java itself created the object, so creating a second one is
			// skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing the runtime type means that for a managed subclass the Java class created is
			// that subclass's generated wrapper, not the ObservableEngine class itself.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// TransferLocalRef hands ownership of the new local reference to this peer, which
			// replaces it with its own reference; calling FinishCreateInstance before this step
			// would leave no handle to run the constructor on.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor only after the handle is set, so any callback
			// into managed code during construction finds a bound peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		#pragma warning disable 0169
		/// <summary>
		/// Called through the name in the Register attribute below when Java needs a native
		/// implementation of notifyObservers. The delegate is built on first request and cached in
		/// a static field, so later requests return the same instance.
		/// </summary>
		private static Delegate GetNotifyObservers_Lsyravo_messaging_Update_Handler ()
		{
			if (cb_notifyObservers_Lsyravo_messaging_Update_ == null)
				cb_notifyObservers_Lsyravo_messaging_Update_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_NotifyObservers_Lsyravo_messaging_Update_);
			return cb_notifyObservers_Lsyravo_messaging_Update_;
		}

		/// <summary>
		/// Entry point from Java. Both handles arrive with DoNotTransfer because the caller still
		/// owns those JNI references, and GetObject only looks up or creates the managed peers for
		/// them.
		/// </summary>
		private static void n_NotifyObservers_Lsyravo_messaging_Update_ (IntPtr jnienv, IntPtr native__this, IntPtr native_update)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var update = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Update> (native_update, JniHandleOwnership.DoNotTransfer);
			__this.NotifyObservers (update);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached callback delegate for notifyObservers; it is null until the handler method first
		/// runs.
		/// </summary>
		static Delegate cb_notifyObservers_Lsyravo_messaging_Update_;
		#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='notifyObservers' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Update']]"
		[Register ("notifyObservers", "(Lsyravo/messaging/Update;)V", "GetNotifyObservers_Lsyravo_messaging_Update_Handler")]
		public virtual unsafe void NotifyObservers (global::Syravo.Messaging.Update update)
		{
			// The key joins the Java method name and its JNI signature, in this case one Update
			// argument and a void result, so that _members can find the Java method and cache it.
			const string __id = "notifyObservers.(Lsyravo/messaging/Update;)V";
			try {
				// One argument slot on the stack is enough, and none of it needs freeing after the
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null update is sent to Java as a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue ((update == null) ? IntPtr.Zero : ((global::Java.Lang.Object) update).Handle);
				// A virtual call runs the most derived Java implementation. When ThresholdType
				// matches the runtime type this is normal dispatch; otherwise the ObservableEngine
				// Java method is called directly.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed update object reachable until the Java call returns, so that
				// its handle, which was read above, is not released while Java is still using it.
				global::System.GC.KeepAlive (update);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Builds and caches the delegate that backs registerObserver for overriding subclasses,
		/// the same way as the notifyObservers handler.
		/// </summary>
		private static Delegate GetRegisterObserver_Lsyravo_messaging_Engine_UpdateObserver_Handler ()
		{
			if (cb_registerObserver_Lsyravo_messaging_Engine_UpdateObserver_ == null)
				cb_registerObserver_Lsyravo_messaging_Engine_UpdateObserver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_RegisterObserver_Lsyravo_messaging_Engine_UpdateObserver_);
			return cb_registerObserver_Lsyravo_messaging_Engine_UpdateObserver_;
		}

		/// <summary>
		/// The bool returned by the managed override becomes the Java boolean result of
		/// registerObserver.
		/// </summary>
		private static bool n_RegisterObserver_Lsyravo_messaging_Engine_UpdateObserver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_updateObserver)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var updateObserver = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IEngineUpdateObserver> (native_updateObserver, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual member, so a subclass override runs; without an override, the Java
			// implementation is called again through the virtual method below.
			bool __ret = __this.RegisterObserver (updateObserver);
			return __ret;
		}
		#pragma warning restore 0169

		static Delegate cb_registerObserver_Lsyravo_messaging_Engine_UpdateObserver_;
		#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='registerObserver' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Engine.UpdateObserver']]"
		[Register ("registerObserver", "(Lsyravo/messaging/Engine$UpdateObserver;)Z", "GetRegisterObserver_Lsyravo_messaging_Engine_UpdateObserver_Handler")]
		public virtual unsafe bool RegisterObserver (global::Syravo.Messaging.IEngineUpdateObserver updateObserver)
		{
			// The trailing Z in the signature marks a Java boolean result, which is why the
			// boolean invoke variant is used.
			const string __id = "registerObserver.(Lsyravo/messaging/Engine$UpdateObserver;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((updateObserver == null) ? IntPtr.Zero : ((global::Java.Lang.Object) updateObserver).Handle);
				// The call returns whatever Java reports, and this binding adds no meaning of its
				// own to true or false.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the observer's Java peer alive until the call has completed.
				global::System.GC.KeepAlive (updateObserver);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for unregisterObserver in the same way as the registerObserver
		/// handler.
		/// </summary>
		private static Delegate GetUnregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_Handler ()
		{
			if (cb_unregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_ == null)
				cb_unregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_UnregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_);
			return cb_unregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_;
		}

		/// <summary>
		/// Mirrors the registerObserver callback, converting the observer handle and passing the
		/// boolean result straight back to Java.
		/// </summary>
		private static bool n_UnregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_updateObserver)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var updateObserver = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IEngineUpdateObserver> (native_updateObserver, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.UnregisterObserver (updateObserver);
			return __ret;
		}
		#pragma warning restore 0169

		static Delegate cb_unregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_;
		#pragma warning disable 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='unregisterObserver' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Engine.UpdateObserver']]"
		[Register ("unregisterObserver", "(Lsyravo/messaging/Engine$UpdateObserver;)Z", "GetUnregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_Handler")]
		public virtual unsafe bool UnregisterObserver (global::Syravo.Messaging.IEngineUpdateObserver updateObserver)
		{
			const string __id = "unregisterObserver.(Lsyravo/messaging/Engine$UpdateObserver;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((updateObserver == null) ? IntPtr.Zero : ((global::Java.Lang.Object) updateObserver).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (updateObserver);
			}
		}

		#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback through which Java reaches a managed implementation of the
		/// abstract OnEvent.
		/// </summary>
		private static Delegate GetOnEvent_Lsyravo_messaging_Event_Handler ()
		{
			if (cb_onEvent_Lsyravo_messaging_Event_ == null)
				cb_onEvent_Lsyravo_messaging_Event_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnEvent_Lsyravo_messaging_Event_);
			return cb_onEvent_Lsyravo_messaging_Event_;
		}

		/// <summary>
		/// The parameter keeps the generic name p0 from the Java metadata. A null event handle
		/// gives a null managed argument.
		/// </summary>
		private static void n_OnEvent_Lsyravo_messaging_Event_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnEvent (p0);
		}
		#pragma warning restore 0169

		static Delegate cb_onEvent_Lsyravo_messaging_Event_;

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='onEvent' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Event']]"
		[Register ("onEvent", "(Lsyravo/messaging/Event;)V", "GetOnEvent_Lsyravo_messaging_Event_Handler")]
		public abstract void OnEvent (global::Syravo.Messaging.Event p0);

		#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback through which Java reaches a managed implementation of the
		/// abstract Start.
		/// </summary>
		private static Delegate GetStart_Lsyravo_messaging_MessagingApi_Handler ()
		{
			if (cb_start_Lsyravo_messaging_MessagingApi_ == null)
				cb_start_Lsyravo_messaging_MessagingApi_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Start_Lsyravo_messaging_MessagingApi_);
			return cb_start_Lsyravo_messaging_MessagingApi_;
		}

		/// <summary>
		/// Converts the Java MessagingApi handle to its managed interface peer before it calls
		/// Start.
		/// </summary>
		private static void n_Start_Lsyravo_messaging_MessagingApi_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IMessagingApi> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Start (p0);
		}
		#pragma warning restore 0169

		static Delegate cb_start_Lsyravo_messaging_MessagingApi_;

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='start' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingApi']]"
		[Register ("start", "(Lsyravo/messaging/MessagingApi;)V", "GetStart_Lsyravo_messaging_MessagingApi_Handler")]
		public abstract void Start (global::Syravo.Messaging.IMessagingApi p0);

		#pragma warning disable 0169
		/// <summary>
		/// The Java stop method takes no arguments, so this delegate type has only the environment
		/// and this-object parameters.
		/// </summary>
		private static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Stop);
			return cb_stop;
		}

		/// <summary>
		/// Forwards a Java call of stop to the managed override.
		/// </summary>
		private static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Stop ();
		}
		#pragma warning restore 0169

		static Delegate cb_stop;

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "GetStopHandler")]
		public abstract void Stop ();

		#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback for the Java getId method, which is exposed here as the read-only
		/// Id property.
		/// </summary>
		private static Delegate GetGetIdHandler ()
		{
			if (cb_getId == null)
				cb_getId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetId);
			return cb_getId;
		}

		/// <summary>
		/// A Java object result must come back as a JNI reference, so the managed string is
		/// converted before it is returned.
		/// </summary>
		private static IntPtr n_GetId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a new Java string from the managed Id and returns its local
			// reference to the calling Java code.
			return Android.Runtime.JNIEnv.NewString (__this.Id);
		}
		#pragma warning restore 0169

		static Delegate cb_getId;

		public abstract string Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='getId' and count(parameter)=0]"
			[Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler")] get;
		}

		#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback for isConversationOngoing, which is exposed as a read-only
		/// property.
		/// </summary>
		private static Delegate GetIsConversationOngoingHandler ()
		{
			if (cb_isConversationOngoing == null)
				cb_isConversationOngoing = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsConversationOngoing);
			return cb_isConversationOngoing;
		}

		/// <summary>
		/// The boolean property value is returned to Java as the result of the method.
		/// </summary>
		private static bool n_IsConversationOngoing (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsConversationOngoing;
		}
		#pragma warning restore 0169

		static Delegate cb_isConversationOngoing;

		public abstract bool IsConversationOngoing {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='isConversationOngoing' and count(parameter)=0]"
			[Register ("isConversationOngoing", "()Z", "GetIsConversationOngoingHandler")] get;
		}

		#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback for getTransferOptionDescription.
		/// </summary>
		private static Delegate GetGetTransferOptionDescriptionHandler ()
		{
			if (cb_getTransferOptionDescription == null)
				cb_getTransferOptionDescription = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTransferOptionDescription);
			return cb_getTransferOptionDescription;
		}

		private static IntPtr n_GetTransferOptionDescription (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Syravo.Messaging.ObservableEngine> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed description peer into a local JNI reference that Java receives as
			// the method result.
			return JNIEnv.ToLocalJniHandle( __this.TransferOptionDescription);
		}
		#pragma warning restore 0169

		static Delegate cb_getTransferOptionDescription;

		public abstract global::Syravo.Messaging.EngineTransferOptionDescription TransferOptionDescription {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='getTransferOptionDescription' and count(parameter)=0]"
			[Register ("getTransferOptionDescription", "()Lsyravo/messaging/Engine$TransferOptionDescription;", "GetGetTransferOptionDescriptionHandler")] get;
		}

		/// <summary>
		/// The single member table shared by every method in this type, bound to the Java class
		/// name and keyed by method name plus signature. Every call path above depends on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ObservableEngine", typeof (ObservableEngine));
	}
}
