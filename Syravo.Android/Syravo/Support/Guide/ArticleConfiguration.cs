/*
 * Wraps a Java configuration class and the Builder nested in it, so C# can receive and pass both
 * kinds of object. Neither wrapper exposes Java methods. Each has its own _members table keyed by
 * its own JNI name, so the nested Builder does not share lookups with the outer class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Guide {

	[global::Android.Runtime.Register ("syravo/support/guide/ArticleConfiguration", DoNotGenerateAcw=true)]
	public class ArticleConfiguration : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/guide/ArticleConfiguration", typeof (ArticleConfiguration));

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

		protected ArticleConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("syravo/support/guide/ArticleConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// This field hides the outer class's _members inside Builder, so every member of
			/// Builder resolves against the nested Java class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/guide/ArticleConfiguration$Builder", typeof (Builder));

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

			/// <summary>
			/// Because this is protected, instances come from the runtime wrapping an existing Java
			/// builder or from a subclass, never from new in other code.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
