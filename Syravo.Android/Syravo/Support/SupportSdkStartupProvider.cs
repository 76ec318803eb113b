/*
 * Wraps a Java startup provider whose only bound method is onStartUp(Context), and that call is
 * forwarded to the Java implementation. Managed code can create a new Java instance through the
 * public constructor, while the internal one wraps an existing reference; both use the static
 * _members table for method lookup.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkStartupProvider']"
	[global::Android.Runtime.Register ("syravo/support/SupportSdkStartupProvider", DoNotGenerateAcw=true)]
	public sealed class SupportSdkStartupProvider : global::Syravo.Core.SdkStartUpProvider {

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
		/// Wraps a Java object that already exists; because it is internal, only code in this
		/// assembly can call it.
		/// </summary>
		internal SupportSdkStartupProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkStartupProvider']/constructor[@name='SupportSdkStartupProvider' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SupportSdkStartupProvider () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when this managed object is being built for a Java object that
			// exists first, and in that case no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// StartCreateInstance creates the Java object through the ()V constructor,
				// SetHandle binds this wrapper to it and takes over the local reference, and
				// FinishCreateInstance then completes construction.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.support']/class[@name='SupportSdkStartupProvider']/method[@name='onStartUp' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("onStartUp", "(Landroid/content/Context;)V", "")]
		protected override unsafe void OnStartUp (global::Android.Content.Context context)
		{
			const string __id = "onStartUp.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The context is passed as its raw handle, or as a null reference when context is
				// null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps context reachable until the Java call returns, so garbage collection
				// cannot release its handle while the call is still using it.
				GC.KeepAlive (context);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/SupportSdkStartupProvider", typeof (SupportSdkStartupProvider));
	}
}
