/*
 * Binds Event$ActivityResult, an Event carrying a request code, a result code and an
 * android.content.Intent. Two getters read primitive ints and one reads the Intent, each through
 * its own Java method ID. Each getter has an n_ callback so Java can reach C# overrides. The
 * constructor passes all four values plus nothing else, in the exact order of the Java signature.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ActivityResult']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$ActivityResult", DoNotGenerateAcw=true)]
		public partial class ActivityResult : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$ActivityResult; the three getters and the constructor below
			/// all find their JNI IDs through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$ActivityResult", typeof (ActivityResult));

			/// <summary>
			/// Hides the base handle, so ActivityResult.class_ref names this nested class.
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
			/// Wraps a Java ActivityResult that already exists, without calling a Java constructor.
			/// </summary>
			protected ActivityResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getData;
#pragma warning disable 0169
			/// <summary>
			/// Lazily builds and caches the delegate for getData; the runtime finds this method
			/// through the name in the getter's Register attribute.
			/// </summary>
			static Delegate GetGetDataHandler ()
			{
				if (cb_getData == null)
					cb_getData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetData);
				return cb_getData;
			}

			/// <summary>
			/// Bridge for Java calls to getData on an overriding subclass. It finds the peer
			/// without taking over native__this and returns the Intent as a new local reference, or
			/// a null reference when Data is null.
			/// </summary>
			static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.ActivityResult __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.ActivityResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Data);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ActivityResult']/method[@name='getData' and count(parameter)=0]"
			public virtual unsafe global::Android.Content.Intent Data {
				[Register ("getData", "()Landroid/content/Intent;", "GetGetDataHandler")]
				get {
					const string __id = "getData.()Landroid/content/Intent;";
					// TransferLocalRef hands the returned reference to the Intent wrapper, which
					// then releases it.
					return global::Java.Lang.Object.GetObject<global::Android.Content.Intent>(_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			static Delegate cb_getRequestCode;
#pragma warning disable 0169
			/// <summary>
			/// The int getters use the _JniMarshal_PP_I delegate shape, because the Java methods
			/// return a primitive int rather than an object reference.
			/// </summary>
			static Delegate GetGetRequestCodeHandler ()
			{
				if (cb_getRequestCode == null)
					cb_getRequestCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRequestCode);
				return cb_getRequestCode;
			}

			/// <summary>
			/// Returns the override's value directly; an int carries no JNI reference, so there is
			/// nothing to release.
			/// </summary>
			static int n_GetRequestCode (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.ActivityResult __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.ActivityResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.RequestCode;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ActivityResult']/method[@name='getRequestCode' and count(parameter)=0]"
			public virtual unsafe int RequestCode {
				[Register ("getRequestCode", "()I", "GetGetRequestCodeHandler")]
				get {
					const string __id = "getRequestCode.()I";
					// InvokeVirtualInt32Method returns the primitive as is; no wrapper or
					// ownership is involved.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				}
			}

			static Delegate cb_getResultCode;
#pragma warning disable 0169
			static Delegate GetGetResultCodeHandler ()
			{
				if (cb_getResultCode == null)
					cb_getResultCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetResultCode);
				return cb_getResultCode;
			}

			/// <summary>
			/// Same pattern as n_GetRequestCode, applied to the result code.
			/// </summary>
			static int n_GetResultCode (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.ActivityResult __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.ActivityResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.ResultCode;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ActivityResult']/method[@name='getResultCode' and count(parameter)=0]"
			public virtual unsafe int ResultCode {
				[Register ("getResultCode", "()I", "GetGetResultCodeHandler")]
				get {
					const string __id = "getResultCode.()I";
					// RequestCode and ResultCode differ only in their __id strings; swapping those
					// strings would silently swap the two values.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.ActivityResult']/constructor[@name='Event.ActivityResult' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.content.Intent'] and parameter[4][@type='java.util.Date']]"
			[Register (".ctor", "(IILandroid/content/Intent;Ljava/util/Date;)V", "")]
			public unsafe ActivityResult (int requestCode, int resultCode, global::Android.Content.Intent data, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when the peer is already bound, so no second Java object is made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Four slots in the order (int, int, Intent, Date). For example, requestCode 7
					// and resultCode -1 go into slots 0 and 1 by value, and a null data or
					// timestamp becomes a null reference.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (requestCode);
					__args [1] = new JniArgumentValue (resultCode);
					__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
					__args [3] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(IILandroid/content/Intent;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(IILandroid/content/Intent;Ljava/util/Date;)V", this, __args);
				} finally {
					// Only the two object arguments need keeping alive; the ints were stored in
					// __args by value.
					global::System.GC.KeepAlive (data);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
