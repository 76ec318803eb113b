/*
 * Provides the managed object the runtime uses when a Java ObservableEngine of unknown concrete
 * class must be wrapped, since the abstract type itself cannot be instantiated. It fills each
 * abstract member by calling the Java method of the same name and signature on the wrapped handle.
 * It keeps its own peer-member table, so method lookups and dispatch checks are tied to this
 * invoker type.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {
	[global::Android.Runtime.RegisterAttribute ("syravo/messaging/ObservableEngine", DoNotGenerateAcw=true)]
	internal class ObservableEngineInvoker : ObservableEngine {
		/// <summary>
		/// Wraps an existing handle only; unlike the base type, it has no constructor that creates
		/// a new Java object.
		/// </summary>
		public ObservableEngineInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the invoker type, so the base dispatch check treats calls on an invoker as
		/// ordinary virtual calls into Java.
		/// </summary>
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public override unsafe string Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='getId' and count(parameter)=0]"
			[Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler")]
			get {
				const string __id = "getId.()Ljava/lang/String;";

				// A virtual abstract-method call runs whatever concrete Java class actually backs
				// this object.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef makes GetString release the returned local reference after
				// copying the text into a managed string.
				return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public override unsafe bool IsConversationOngoing {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='isConversationOngoing' and count(parameter)=0]"
			[Register ("isConversationOngoing", "()Z", "GetIsConversationOngoingHandler")]
			get {
				const string __id = "isConversationOngoing.()Z";

				// The Java boolean comes back directly, with no reference to release.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public override unsafe global::Syravo.Messaging.EngineTransferOptionDescription TransferOptionDescription {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='getTransferOptionDescription' and count(parameter)=0]"
			[Register ("getTransferOptionDescription", "()Lsyravo/messaging/Engine$TransferOptionDescription;", "GetGetTransferOptionDescriptionHandler")]
			get {
				const string __id = "getTransferOptionDescription.()Lsyravo/messaging/Engine$TransferOptionDescription;";

				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Looks up or creates the managed peer for the returned object and releases the
				// local reference the call produced.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineTransferOptionDescription> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='onEvent' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Event']]"
		[Register ("onEvent", "(Lsyravo/messaging/Event;)V", "GetOnEvent_Lsyravo_messaging_Event_Handler")]
		public override unsafe void OnEvent (global::Syravo.Messaging.Event p0)
		{
			const string __id = "onEvent.(Lsyravo/messaging/Event;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null event is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until Java has finished with its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='start' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingApi']]"
		[Register ("start", "(Lsyravo/messaging/MessagingApi;)V", "GetStart_Lsyravo_messaging_MessagingApi_Handler")]
		public override unsafe void Start (global::Syravo.Messaging.IMessagingApi p0)
		{
			const string __id = "start.(Lsyravo/messaging/MessagingApi;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The same null-to-zero-handle rule applies to the MessagingApi argument.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='ObservableEngine']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "GetStopHandler")]
		public override unsafe void Stop ()
		{
			const string __id = "stop.()V";

			// No argument array is needed because stop takes no parameters.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Registers this table under the same Java class name as the base type but with the
		/// invoker's managed type, which is the value ThresholdType above reports.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/ObservableEngine", typeof (ObservableEngineInvoker));
	}
}
