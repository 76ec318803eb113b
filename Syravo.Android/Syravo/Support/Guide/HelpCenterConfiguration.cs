/*
 * Wraps a Java configuration class with a nested Builder, whose Show passes an Android Context and
 * any number of configurations to Java in one call. The managed configurations become a Java array
 * for the call and are copied back afterwards. The context is kept alive until Java returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Guide {

	[global::Android.Runtime.Register ("syravo/support/guide/HelpCenterConfiguration", DoNotGenerateAcw=true)]
	public class HelpCenterConfiguration : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/guide/HelpCenterConfiguration", typeof (HelpCenterConfiguration));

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

		protected HelpCenterConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("syravo/support/guide/HelpCenterConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/support/guide/HelpCenterConfiguration$Builder", typeof (Builder));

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

			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register ("show", "(Landroid/content/Context;[Lsyravo/configurations/Configuration;)V", "")]
			public virtual unsafe void Show (global::Android.Content.Context? context, params global::Syravo.Configurations.IConfiguration?[]? configurations)
			{
				const string __id = "show.(Landroid/content/Context;[Lsyravo/configurations/Configuration;)V";
				// The finally block frees this local reference only when configurations is not
				// null.
				var native_configurations = JNIEnv.NewArray (configurations);
				try {
					// Two argument slots on the stack, in the order of the JNI signature: the
					// Context first, then the configuration array.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_configurations);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					if (configurations != null) {
						// Copies the Java array's elements back into the caller's array before
						// releasing the local reference. This sits in the finally block, so it
						// also runs when the Java call throws.
						JNIEnv.CopyArray (native_configurations, configurations);
						JNIEnv.DeleteLocalRef (native_configurations);
					}
					// Without this, the context wrapper could be collected as soon as its handle
					// was read, leaving Java with a released reference during the call.
					global::System.GC.KeepAlive (context);
				}
			}
		}
	}
}
