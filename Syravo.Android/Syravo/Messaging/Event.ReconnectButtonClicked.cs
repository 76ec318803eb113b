/*
 * Binds Event$ReconnectButtonClicked, an Event that carries only its timestamp. It has no getters
 * of its own, just the wrapping constructor and one that creates the Java event from a Date.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ReconnectButtonClicked']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$ReconnectButtonClicked", DoNotGenerateAcw=true)]
		public partial class ReconnectButtonClicked : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$ReconnectButtonClicked; only the constructor ID is looked up
			/// through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$ReconnectButtonClicked", typeof (ReconnectButtonClicked));

			/// <summary>
			/// Hides the base handle with the handle of Event$ReconnectButtonClicked.
			/// </summary>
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
			/// Wraps an existing Java ReconnectButtonClicked without creating one.
			/// </summary>
			protected ReconnectButtonClicked (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ReconnectButtonClicked']/constructor[@name='Event.ReconnectButtonClicked' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
			[Register (".ctor", "(Ljava/util/Date;)V", "")]
			public unsafe ReconnectButtonClicked (global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Nothing is created when the peer already has a Java handle.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Single slot for the Date; a null timestamp is passed as a null reference.
					__args [0] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;)V", this, __args);
				} finally {
					// Keeps timestamp alive until the Java event has been created.
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
