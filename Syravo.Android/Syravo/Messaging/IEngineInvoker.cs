/*
 * Wraps a Java object that implements the engine interface, so .NET code can call it through
 * IEngine. The constructor first checks that the handle is an instance of that interface, then
 * keeps a global reference to the object's concrete Java class, which ThresholdClass returns and
 * Dispose releases. Each member forwards to the Java method named by its name-and-signature string
 * through the shared JniPeerMembers. Abstract-method invocation is used, so the object's own
 * implementation runs. Invoke and InvokeBoolean pack a single object argument for the one-argument
 * methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	[global::Android.Runtime.Register ("syravo/messaging/Engine", DoNotGenerateAcw=true)]
	internal class IEngineInvoker : global::Java.Lang.Object, IEngine {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Engine", typeof (IEngineInvoker));

		/// <summary>
		/// Handle of the interface class, used by Validate; the instance field class_ref holds the
		/// concrete class instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference owned by this wrapper; zero once disposed.
		/// </summary>
		IntPtr class_ref;

		public static new global::Syravo.Messaging.IEngine GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.IEngine> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor takes the handle, so an object of the wrong type
			// throws before it is wrapped.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "syravo.messaging.Engine"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deleted before base disposal and then zeroed, so a second Dispose does not delete it
			// again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IEngineInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is turned into a global one and freed at once, so the
			// class handle outlives the current JNI frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		public unsafe string Id {
			get {
				const string __id = "getId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef: the returned string reference is taken over and released by
				// this conversion.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe bool IsConversationOngoing {
			get {
				const string __id = "isConversationOngoing.()Z";
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		public unsafe EngineTransferOptionDescription TransferOptionDescription {
			get {
				const string __id = "getTransferOptionDescription.()Lsyravo/messaging/Engine$TransferOptionDescription;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineTransferOptionDescription> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		unsafe void Invoke (string __id, global::Java.Lang.Object p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument is passed as a null Java reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the argument's managed wrapper alive until the call returns, so its handle
				// stays valid during the call.
				global::System.GC.KeepAlive (p0);
			}
		}

		unsafe bool InvokeBoolean (string __id, global::Java.Lang.Object p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		public void NotifyObservers (Update p0) => Invoke ("notifyObservers.(Lsyravo/messaging/Update;)V", p0);

		public void OnEvent (Event p0) => Invoke ("onEvent.(Lsyravo/messaging/Event;)V", p0);

		/// <summary>
		/// The Java method's boolean result is returned unchanged.
		/// </summary>
		public bool RegisterObserver (IEngineUpdateObserver p0) => InvokeBoolean ("registerObserver.(Lsyravo/messaging/Engine$UpdateObserver;)Z", (global::Java.Lang.Object) p0);

		public void Start (IMessagingApi p0) => Invoke ("start.(Lsyravo/messaging/MessagingApi;)V", (global::Java.Lang.Object) p0);

		public unsafe void Stop ()
		{
			const string __id = "stop.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		public bool UnregisterObserver (IEngineUpdateObserver p0) => InvokeBoolean ("unregisterObserver.(Lsyravo/messaging/Engine$UpdateObserver;)Z", (global::Java.Lang.Object) p0);
	}
}
