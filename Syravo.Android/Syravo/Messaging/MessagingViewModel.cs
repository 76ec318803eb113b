/*
 * Wraps a Java ViewModel that exposes LiveMessagingState and receives events through OnEvent.
 * Calls from managed code reach Java through the shared _members table, while calls from Java
 * reach managed overrides through the static n_ methods. Their delegates are created once and
 * handed out by the handler getters named in each Register attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	/// <java-name>syravo/messaging/MessagingViewModel</java-name>
	[global::Android.Runtime.Register ("syravo/messaging/MessagingViewModel", DoNotGenerateAcw=true)]
	public class MessagingViewModel : global::AndroidX.Lifecycle.ViewModel, global::Syravo.Messaging.IEventListener {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingViewModel", typeof (MessagingViewModel));

		internal static IntPtr class_ref {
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
		/// Protected so that subclasses can wrap an existing Java reference.
		/// </summary>
		protected MessagingViewModel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate cb_getLiveMessagingState;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on first use and caches it in the static field; later calls return
		/// the same delegate.
		/// </summary>
		static Delegate GetGetLiveMessagingStateHandler ()
		{
			if (cb_getLiveMessagingState == null)
				cb_getLiveMessagingState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLiveMessagingState);
			return cb_getLiveMessagingState;
		}

		/// <summary>
		/// Called from Java; finds the managed wrapper without taking over the Java reference,
		/// reads LiveMessagingState, and returns it to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetLiveMessagingState (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.MessagingViewModel __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingViewModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LiveMessagingState);
		}
#pragma warning restore 0169

		public virtual unsafe global::AndroidX.Lifecycle.LiveData LiveMessagingState {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MessagingViewModel']/method[@name='getLiveMessagingState' and count(parameter)=0]"
			[Register ("getLiveMessagingState", "()Landroidx/lifecycle/LiveData;", "GetGetLiveMessagingStateHandler")]
			get {
				const string __id = "getLiveMessagingState.()Landroidx/lifecycle/LiveData;";

				// Dispatches virtually on the Java side, so an override there takes effect; the
				// returned LiveData reference is owned by the new wrapper.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::AndroidX.Lifecycle.LiveData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_onEvent_Lsyravo_messaging_Event_;
#pragma warning disable 0169
		static Delegate GetOnEvent_Lsyravo_messaging_Event_Handler ()
		{
			if (cb_onEvent_Lsyravo_messaging_Event_ == null)
				cb_onEvent_Lsyravo_messaging_Event_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnEvent_Lsyravo_messaging_Event_);
			return cb_onEvent_Lsyravo_messaging_Event_;
		}

		/// <summary>
		/// Both references belong to the Java caller, hence DoNotTransfer; the event is wrapped and
		/// handed to OnEvent, which a subclass may override.
		/// </summary>
		static void n_OnEvent_Lsyravo_messaging_Event_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
		{
			global::Syravo.Messaging.MessagingViewModel __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingViewModel> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var e = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event> (native_e, JniHandleOwnership.DoNotTransfer);
			__this.OnEvent (e);
		}
#pragma warning restore 0169

		[Register ("onEvent", "(Lsyravo/messaging/Event;)V", "GetOnEvent_Lsyravo_messaging_Event_Handler")]
		public virtual unsafe void OnEvent (global::Syravo.Messaging.Event e)
		{
			const string __id = "onEvent.(Lsyravo/messaging/Event;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null event is passed to Java as null; the event stays alive until the call
				// returns, even when it throws.
				__args [0] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (e);
			}
		}
	}
}
