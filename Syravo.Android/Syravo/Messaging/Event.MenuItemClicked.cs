/*
 * Binds Event$MenuItemClicked, an Event carrying a menu item id as an int. MenuItemId is read
 * through the Java getter as a primitive, and n_GetMenuItemId returns a C# override's value to
 * Java. The constructor takes the timestamp first and the id second.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MenuItemClicked']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$MenuItemClicked", DoNotGenerateAcw=true)]
		public partial class MenuItemClicked : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$MenuItemClicked, holding the getMenuItemId and constructor
			/// IDs.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$MenuItemClicked", typeof (MenuItemClicked));

			/// <summary>
			/// Hides the base handle with that of Event$MenuItemClicked.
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
			/// Wraps an existing Java MenuItemClicked; no Java constructor runs.
			/// </summary>
			protected MenuItemClicked (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getMenuItemId;
#pragma warning disable 0169
			/// <summary>
			/// Uses the _JniMarshal_PP_I shape because getMenuItemId returns a primitive int.
			/// </summary>
			static Delegate GetGetMenuItemIdHandler ()
			{
				if (cb_getMenuItemId == null)
					cb_getMenuItemId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMenuItemId);
				return cb_getMenuItemId;
			}

			/// <summary>
			/// Returns an override's id straight to Java; an int needs no reference.
			/// </summary>
			static int n_GetMenuItemId (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.MenuItemClicked __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.MenuItemClicked> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.MenuItemId;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MenuItemClicked']/method[@name='getMenuItemId' and count(parameter)=0]"
			public virtual unsafe int MenuItemId {
				[Register ("getMenuItemId", "()I", "GetGetMenuItemIdHandler")]
				get {
					const string __id = "getMenuItemId.()I";
					// Reads the id through InvokeVirtualInt32Method; nothing to wrap or release.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.MenuItemClicked']/constructor[@name='Event.MenuItemClicked' and count(parameter)=2 and parameter[1][@type='java.util.Date'] and parameter[2][@type='int']]"
			[Register (".ctor", "(Ljava/util/Date;I)V", "")]
			public unsafe MenuItemClicked (global::Java.Util.Date timestamp, int menuItemId) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A peer already bound to Java returns early.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// The order (Date, int) must match the signature "(Ljava/util/Date;I)V".
					// Passing the id first would not match the method ID in use.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					__args [1] = new JniArgumentValue (menuItemId);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/Date;I)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/Date;I)V", this, __args);
				} finally {
					// Only timestamp needs keeping alive; menuItemId was stored in __args by
					// value.
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
