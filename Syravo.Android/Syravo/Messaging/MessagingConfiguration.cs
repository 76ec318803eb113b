/*
 * Wraps a Java configuration class and its nested Builder so C# can configure one and start it. A
 * caller gets a Builder (MessagingActivity.Builder returns one) and passes engines to WithEngines,
 * which returns a Builder for chaining. The caller then ends with Show, which hands a Context and
 * configurations to Java. Each wrapper keeps its own _members table keyed by its JNI class name,
 * so the outer and nested types resolve methods separately.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	[global::Android.Runtime.Register ("syravo/messaging/MessagingConfiguration", DoNotGenerateAcw=true)]
	public class MessagingConfiguration : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingConfiguration", typeof (MessagingConfiguration));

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

		protected MessagingConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("syravo/messaging/MessagingConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// The $ in the JNI name is how JNI spells a nested class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/MessagingConfiguration$Builder", typeof (Builder));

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

			[global::Android.Runtime.Register ("withEngines", "([Lsyravo/messaging/Engine;)Lsyravo/messaging/MessagingConfiguration$Builder;", "")]
			public virtual unsafe global::Syravo.Messaging.MessagingConfiguration.Builder WithEngines (params global::Syravo.Messaging.IEngine[] engines)
			{
				const string __id = "withEngines.([Lsyravo/messaging/Engine;)Lsyravo/messaging/MessagingConfiguration$Builder;";
				// The managed array is copied into a new Java array held as a local reference,
				// which the finally block must release.
				var native_engines = JNIEnv.NewArray (engines);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_engines);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The returned local reference passes to the new wrapper. It may be the same
					// Java builder or another one, as the Java side decides.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.MessagingConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// After the call, whether it returned or threw, the Java array's elements are
					// copied back into the caller's array and the local reference is freed. With a
					// null engines argument, neither step runs.
					if (engines != null) {
						JNIEnv.CopyArray (native_engines, engines);
						JNIEnv.DeleteLocalRef (native_engines);
					}
				}
			}

			[global::Android.Runtime.Register ("show", "(Landroid/content/Context;[Lsyravo/configurations/Configuration;)V", "")]
			public virtual unsafe void Show (global::Android.Content.Context? context, params global::Syravo.Configurations.IConfiguration?[]? configurations)
			{
				const string __id = "show.(Landroid/content/Context;[Lsyravo/configurations/Configuration;)V";
				var native_configurations = JNIEnv.NewArray (configurations);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null context is sent as a null Java reference. Otherwise the cast to
					// Java.Lang.Object exposes its JNI handle.
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (native_configurations);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					if (configurations != null) {
						JNIEnv.CopyArray (native_configurations, configurations);
						JNIEnv.DeleteLocalRef (native_configurations);
					}
					// Keeps the context wrapper reachable until the Java call has returned, so a
					// collection cannot release its handle during the call.
					global::System.GC.KeepAlive (context);
				}
			}
		}
	}
}
