/*
 * Wraps the Java class syravo/chat/PushData as a read-only view. Each property calls the matching
 * Java getter through JNI on every access and converts the result, so nothing is cached and
 * repeated reads cross JNI each time. The Type enum returned by GetType is declared in the other
 * part of this partial class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']"
	[global::Android.Runtime.Register ("syravo/chat/PushData", DoNotGenerateAcw=true)]
	public sealed partial class PushData : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table used by every getter below to resolve methods by name and signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/PushData", typeof (PushData));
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
		/// Used by the runtime to wrap Java PushData references, for example results of
		/// ProcessPushNotification.
		/// </summary>
		internal PushData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/method[@name='getAuthor' and count(parameter)=0]"
		public unsafe string Author {
			[Register ("getAuthor", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getAuthor.()Ljava/lang/String;";
				// The call dispatches virtually on the Java object this wrapper holds.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Author is declared non-null while Message below allows null; both convert the
				// Java string and release its local reference the same way.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/method[@name='getMessage' and count(parameter)=0]"
		public unsafe string? Message {
			[Register ("getMessage", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getMessage.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/method[@name='getTimestamp' and count(parameter)=0]"
		public unsafe long Timestamp {
			[Register ("getTimestamp", "()J", "")]
			get {
				const string __id = "getTimestamp.()J";
				// A Java long maps directly to a C# long, so there is no reference to release.
				var __rm = _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='PushData']/method[@name='getType' and count(parameter)=0]"
		[Register ("getType", "()Lsyravo/chat/PushData$Type;", "")]
		public unsafe global::Syravo.Chat.PushData.Type GetType ()
		{
			// This method hides object.GetType, so calling GetType on a PushData returns the Java
			// enum value; cast to object first to get the managed System.Type.
			const string __id = "getType.()Lsyravo/chat/PushData$Type;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PushData.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}
	}
}
