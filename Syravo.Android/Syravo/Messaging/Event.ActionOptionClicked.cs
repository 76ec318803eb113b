/*
 * Binds Event$ActionOptionClicked, an Event that also carries a MessagingItem.Action. The Action
 * property reads it through the Java getter, and n_GetAction lets Java reach a C# override of that
 * property. The public constructor takes the action and a timestamp and creates the Java object in
 * the same start, attach, finish order as the base Event.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ActionOptionClicked']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$ActionOptionClicked", DoNotGenerateAcw=true)]
		public partial class ActionOptionClicked : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for the nested Java class; "$" is the JNI spelling of the nesting. A
			/// wrong path makes every lookup in this class fail.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$ActionOptionClicked", typeof (ActionOptionClicked));

			/// <summary>
			/// Hides Event.class_ref, so reading class_ref through this type gives the handle of
			/// the nested class, not the base.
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
			/// Used to wrap a Java ActionOptionClicked that already exists; no Java constructor
			/// runs.
			/// </summary>
			protected ActionOptionClicked (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getAction;
#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate on first request and reuses it afterwards; its name must equal
			/// the handler string in the Register attribute on Action.
			/// </summary>
			static Delegate GetGetActionHandler ()
			{
				if (cb_getAction == null)
					cb_getAction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAction);
				return cb_getAction;
			}

			/// <summary>
			/// Reached from Java only when a C# subclass overrides Action. It resolves the peer
			/// without owning native__this and returns the action as a new local reference, or a
			/// null reference for a null value.
			/// </summary>
			static IntPtr n_GetAction (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.ActionOptionClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.ActionOptionClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Action);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ActionOptionClicked']/method[@name='getAction' and count(parameter)=0]"
			public virtual unsafe global::Syravo.Messaging.MessagingItem.Action Action {
				[Register ("getAction", "()Lsyravo/messaging/MessagingItem$Action;", "GetGetActionHandler")]
				get {
					const string __id = "getAction.()Lsyravo/messaging/MessagingItem$Action;";
					// The return type in the signature must stay MessagingItem$Action, or the
					// method ID lookup fails at run time.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingItem.Action>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ActionOptionClicked']/constructor[@name='Event.ActionOptionClicked' and count(parameter)=2 and parameter[1][@type='syravo.messaging.MessagingItem.Action'] and parameter[2][@type='java.util.Date']]"
			[Register (".ctor", "(Lsyravo/messaging/MessagingItem$Action;Ljava/util/Date;)V", "")]
			public unsafe ActionOptionClicked (global::Syravo.Messaging.MessagingItem.Action action, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when this peer is already bound to a Java object.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Both arguments are passed by their existing handles, so no local reference
					// is created that would later need deleting.
					__args [0] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
					__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lsyravo/messaging/MessagingItem$Action;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lsyravo/messaging/MessagingItem$Action;Ljava/util/Date;)V", this, __args);
				} finally {
					// Keeps action and timestamp reachable until creation has finished, so the
					// handles in __args stay valid.
					global::System.GC.KeepAlive (action);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
