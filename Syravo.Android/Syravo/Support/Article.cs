/*
 * Lets C# hold instances of a Java class by wrapping them. It exposes only the members every bound
 * type needs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support {

	[global::Android.Runtime.Register ("syravo/support/Article", DoNotGenerateAcw=true)]
	public class Article : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/Article", typeof (Article));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares this with the object's class to tell whether a virtual call targets
		/// this bound type or a managed subclass of it.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Article (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
