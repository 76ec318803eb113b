/*
 * Managed peer for the Java class syravo.messaging.MenuItem, a pair of int values read through
 * ItemId and LabelId. Each getter calls the Java getter by its name-and-signature key through
 * _members with virtual dispatch, and the n_ callbacks, reached through the cached delegates, let
 * Java read the values from a managed peer. The public constructor creates a new Java object with
 * the (II)V constructor unless a handle is already bound.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {
	[global::Android.Runtime.Register ("syravo/messaging/MenuItem", DoNotGenerateAcw=true)]
	public class MenuItem : global::Java.Lang.Object {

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
		/// Used to wrap a Java object that already exists: it takes the reference with the given
		/// ownership and creates no new Java instance.
		/// </summary>
		protected MenuItem (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Keyed by the JNI class name; it supplies class_ref and resolves the "name.signature"
		/// keys that the getters and the constructor pass.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MenuItem", typeof (MenuItem));

		static Delegate? cb_getItemId;
#pragma warning disable 0169
		static Delegate GetGetItemIdHandler ()
		{
			if (cb_getItemId == null)
				cb_getItemId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetItemId);
			return cb_getItemId;
		}

		static int n_GetItemId (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.MenuItem? __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MenuItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ItemId;
		}
#pragma warning restore 0169

		public virtual unsafe int ItemId {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MenuItem']/method[@name='getItemId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getItemId", "()I", "GetGetItemIdHandler")]
			get {
				const string __id = "getItemId.()I";
			try {
				// The arguments are null because getItemId takes no parameters, and virtual
				// dispatch reaches an override in a Java subclass.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

		static Delegate? cb_getLabelId;
#pragma warning disable 0169
		static Delegate GetGetLabelIdHandler ()
		{
			if (cb_getLabelId == null)
				cb_getLabelId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetLabelId);
			return cb_getLabelId;
		}

		static int n_GetLabelId (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.MenuItem? __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MenuItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LabelId;
		}
#pragma warning restore 0169

		public virtual unsafe int LabelId {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='MenuItem']/method[@name='getLabelId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getLabelId", "()I", "GetGetLabelIdHandler")]
			get {
				const string __id = "getLabelId.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='MenuItem']/constructor[@name='MenuItem' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register (".ctor", "(II)V", "")]
		public unsafe MenuItem (int itemId, int labelId) : base (
			IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already bound to this instance, so a second
			// one is not created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(II)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (itemId);
				__args [1] = new JniArgumentValue (labelId);
				// GetType() is passed instead of typeof(MenuItem), so the creation step sees the
				// runtime type of a managed subclass.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Must follow SetHandle, because it runs the Java constructor with the two ints on
				// the object that this instance now holds.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

	}
}
