/*
 * Binds a Java class whose only exposed member is a static newInstance() that returns a Java
 * object, which managed code receives as a plain Java.Lang.Object wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {

	/// <java-name>
	/// syravo/core/SyravoProvidersModule_Proxy
	/// </java-name>
	[global::Android.Runtime.Register ("syravo/core/SyravoProvidersModule_Proxy", DoNotGenerateAcw=true)]
	public sealed class SyravoProvidersModule_Proxy : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification="Not required")]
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
		/// Wraps an existing Java reference; no public constructor exists, so instances only arise
		/// from such wrapping.
		/// </summary>
		internal SyravoProvidersModule_Proxy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/core/SyravoProvidersModule_Proxy", typeof (SyravoProvidersModule_Proxy));

		[global::Android.Runtime.Register ("newInstance", "()Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object NewInstance ()
		{
			const string __id = "newInstance.()Ljava/lang/Object;";

			// Static call with no arguments, so null is passed for the argument pointer.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Takes ownership of the returned local reference; the result is untyped and needs a
			// Java-aware conversion such as JavaCast to become a specific binding type.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
