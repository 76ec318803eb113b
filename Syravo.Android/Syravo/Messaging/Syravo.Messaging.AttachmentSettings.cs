/*
 * Wraps the Java class syravo.messaging.AttachmentSettings, which holds a maximum file size as a
 * 64-bit long and a flag for whether sending is enabled. The constructor passes both as plain JNI
 * values, so unlike the wrappers that take strings it allocates no local references and needs no
 * cleanup. Each getter calls the Java method through the shared _members table. Each n_ callback
 * lets Java reach a managed override of that getter through a delegate built once on demand.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='AttachmentSettings']"
	[global::Android.Runtime.Register ("syravo/messaging/AttachmentSettings", DoNotGenerateAcw=true)]
	public class AttachmentSettings : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		protected AttachmentSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/AttachmentSettings", typeof (AttachmentSettings));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='AttachmentSettings']/constructor[@name='AttachmentSettings' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(JZ)V", "")]
		public unsafe AttachmentSettings (long maxFileSize, bool sendingEnabled) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already bound, as when the runtime wraps an existing Java object, so no
			// new one is created.
			if (Handle != IntPtr.Zero)
				return;

			// Two value slots in declaration order: the long first (J), the boolean second (Z).
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (maxFileSize);
			__args [1] = new JniArgumentValue (sendingEnabled);
			var __o = _members.InstanceMethods.StartCreateInstance ("(JZ)V", GetType (), __args);
			// Ownership of the local reference passes to this peer before FinishCreateInstance
			// runs with the same arguments.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(JZ)V", this, __args);
		}

		/// <summary>
		/// Null until GetIsSendingEnabledHandler first runs; later calls reuse the same delegate.
		/// </summary>
		static Delegate cb_isSendingEnabled;
		static Delegate GetIsSendingEnabledHandler ()
		{
			if (cb_isSendingEnabled == null)
				cb_isSendingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSendingEnabled);
			return cb_isSendingEnabled;
		}

		static bool n_IsSendingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer for the Java receiver without owning its reference and
			// returns the managed property, so a managed override's value reaches Java.
			return Java.Lang.Object.GetObject<Syravo.Messaging.AttachmentSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsSendingEnabled;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='AttachmentSettings']/method[@name='isSendingEnabled' and count(parameter)=0]"
		public virtual unsafe bool IsSendingEnabled {
			[Register ("isSendingEnabled", "()Z", "GetIsSendingEnabledHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSendingEnabled.()Z", this, null);
			}
		}

		static Delegate cb_getMaxFileSize;
		static Delegate GetGetMaxFileSizeHandler ()
		{
			if (cb_getMaxFileSize == null)
				cb_getMaxFileSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetMaxFileSize);
			return cb_getMaxFileSize;
		}

		static long n_GetMaxFileSize (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<Syravo.Messaging.AttachmentSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).MaxFileSize;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='AttachmentSettings']/method[@name='getMaxFileSize' and count(parameter)=0]"
		public virtual unsafe long MaxFileSize {
			[Register ("getMaxFileSize", "()J", "GetGetMaxFileSizeHandler")]
			get {
				// Calls getMaxFileSize virtually, so an override in a Java subclass is honored.
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getMaxFileSize.()J", this, null);
			}
		}

	}
}
