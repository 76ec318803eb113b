/*
 * Binds Event$EngineSelection, an Event carrying the selected engine. In C# the engine is an
 * EngineTransferOptionDescription, while the JNI signatures spell it as the nested Java class
 * Engine$TransferOptionDescription. The SelectedEngine getter, its n_ callback and the
 * two-argument constructor follow the same pattern as the other nested events.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.EngineSelection']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$EngineSelection", DoNotGenerateAcw=true)]
		public partial class EngineSelection : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$EngineSelection; its method IDs are looked up by the
			/// signatures below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$EngineSelection", typeof (EngineSelection));

			/// <summary>
			/// Hides the base handle with the handle of Event$EngineSelection.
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
			/// Wraps a Java EngineSelection that already exists; creates nothing new on the Java
			/// side.
			/// </summary>
			protected EngineSelection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getSelectedEngine;
#pragma warning disable 0169
			/// <summary>
			/// Delegate created once and reused; found through the handler name in Register on
			/// SelectedEngine.
			/// </summary>
			static Delegate GetGetSelectedEngineHandler ()
			{
				if (cb_getSelectedEngine == null)
					cb_getSelectedEngine = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSelectedEngine);
				return cb_getSelectedEngine;
			}

			/// <summary>
			/// Java's route into a C# override of getSelectedEngine; the engine goes back as a new
			/// local reference, or a null reference for null.
			/// </summary>
			static IntPtr n_GetSelectedEngine (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.EngineSelection __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.EngineSelection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SelectedEngine);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.EngineSelection']/method[@name='getSelectedEngine' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.EngineTransferOptionDescription SelectedEngine {
				[Register ("getSelectedEngine", "()Lsyravo/messaging/Engine$TransferOptionDescription;", "GetGetSelectedEngineHandler")]
				get {
					const string __id = "getSelectedEngine.()Lsyravo/messaging/Engine$TransferOptionDescription;";
					// The C# type and the Java class Engine$TransferOptionDescription are tied
					// only by this signature. Changing one side alone breaks the method ID lookup.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineTransferOptionDescription>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.EngineSelection']/constructor[@name='Event.EngineSelection' and count(parameter)=2 and parameter[1][@type='syravo.messaging.Engine.TransferOptionDescription'] and parameter[2][@type='java.util.Date']]"
			[Register (".ctor", "(Lsyravo/messaging/Engine$TransferOptionDescription;Ljava/util/Date;)V", "")]
			public unsafe EngineSelection (global::Syravo.Messaging.EngineTransferOptionDescription selectedEngine, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Construction is skipped for a peer that already has a Java handle.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The selected engine and the timestamp are passed by their existing handles,
					// with null as a null reference.
					__args [0] = new JniArgumentValue ((selectedEngine == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selectedEngine).Handle);
					__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/Engine$TransferOptionDescription;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/Engine$TransferOptionDescription;Ljava/util/Date;)V", this, __args);
				} finally {
					// Keeps both wrappers alive until the Java event has been created.
					global::System.GC.KeepAlive (selectedEngine);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
