/*
 * Wraps a Java class whose only exposed operation is a static call that returns an object typed as
 * plain Java.Lang.Object.
 */
#pragma warning disable CA1711, CA1806
using System;
using Android.Runtime;

namespace Syravo.Core
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='SyravoNetworkModule_Proxy']"
	[global::Android.Runtime.Register ("syravo/core/SyravoNetworkModule_Proxy", DoNotGenerateAcw=true)]
	public sealed class SyravoNetworkModule_Proxy : global::Java.Lang.Object
	{
		/// <summary>
		/// Lookup table keyed by the Java class name; NewInstance resolves its static method
		/// through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/core/SyravoNetworkModule_Proxy", typeof (SyravoNetworkModule_Proxy));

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
		/// Wraps an existing Java handle; no public constructor is declared, so callers outside
		/// this assembly get instances only from the Java side.
		/// </summary>
		internal SyravoNetworkModule_Proxy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='SyravoNetworkModule_Proxy']/method[@name='newInstance' and count(parameter)=0]"
		[global::Android.Runtime.Register ("newInstance", "()Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object NewInstance ()
		{
			const string __id = "newInstance.()Ljava/lang/Object;";
			try {
				// Calls the static Java method with no arguments; the result is untyped, so
				// callers must cast it before use, and TransferLocalRef lets the wrapper release
				// the local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
