/*
 * Binds a Java module class to .NET with only what the runtime needs to wrap an existing Java
 * instance: the JNI member table, the threshold class and type, and the handle constructor. It has
 * no public constructor and no methods, so .NET code can neither create one nor call into it
 * directly.
 */
using System;
using Syravo.Support.Requestlist;

using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestListModule']"
	[global::Android.Runtime.Register ("syravo/support/requestlist/RequestListModule", DoNotGenerateAcw=true)]
	public class RequestListModule : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestListModule", typeof (RequestListModule));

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

		protected RequestListModule (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
