/*
 * Binds Event$FileSelected, an Event carrying a java.util.List of java.io.File attachments. The
 * list crosses JNI through JavaList<File>. The getter exposes the Java list as an IList<File>, and
 * the n_ callback turns a C# list back into a Java one. The constructor converts the caller's
 * IList into a temporary Java list reference and frees it afterwards.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;
using System.Collections.Generic;

namespace Syravo.Messaging {
	public partial class Event {
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.FileSelected']"
		[global::Android.Runtime.Register ("syravo/messaging/Event$FileSelected", DoNotGenerateAcw=true)]
		public partial class FileSelected : global::Syravo.Messaging.Event {

			/// <summary>
			/// Member cache for Event$FileSelected; the JNI signatures use the raw java/util/List
			/// type, since generic type arguments do not appear in them.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event$FileSelected", typeof (FileSelected));

			/// <summary>
			/// Hides the base handle with the handle of Event$FileSelected.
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
			/// Wraps an existing Java FileSelected without running a Java constructor.
			/// </summary>
			protected FileSelected (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static Delegate cb_getAttachments;
#pragma warning disable 0169
			/// <summary>
			/// Caches the getAttachments delegate, named in the Register attribute on Attachments.
			/// </summary>
			static Delegate GetGetAttachmentsHandler ()
			{
				if (cb_getAttachments == null)
					cb_getAttachments = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAttachments);
				return cb_getAttachments;
			}

			/// <summary>
			/// Bridge for Java calls to getAttachments on an overriding subclass.
			/// </summary>
			static IntPtr n_GetAttachments (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Messaging.Event.FileSelected __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.Event.FileSelected> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// JavaList<File>.ToLocalJniHandle turns the override's C# list into a Java list
				// local reference for the return.
				return JavaList<global::Java.IO.File>.ToLocalJniHandle (__this.Attachments);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.FileSelected']/method[@name='getAttachments' and count(parameter)=0]"
			public virtual unsafe global::System.Collections.Generic.IList<global::Java.IO.File> Attachments {
				[Register ("getAttachments", "()Ljava/util/List;", "GetGetAttachmentsHandler")]
				get {
					const string __id = "getAttachments.()Ljava/util/List;";
					// FromJniHandle presents the returned java.util.List as an IList<File> and
					// takes over its local reference.
					return global::Android.Runtime.JavaList<global::Java.IO.File>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='Event.FileSelected']/constructor[@name='Event.FileSelected' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;java.io.File&gt;'] and parameter[2][@type='java.util.Date']]"
			[Register (".ctor", "(Ljava/util/List;Ljava/util/Date;)V", "")]
			public unsafe FileSelected (global::System.Collections.Generic.IList<global::Java.IO.File> attachments, global::Java.Util.Date timestamp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Nothing is created when the peer is already bound.
				if (Handle != IntPtr.Zero)
					return;

			// Converts attachments into a local Java list reference. This reference is created
			// here, unlike the other object arguments, so it must be deleted afterwards.
			IntPtr native_attachments = global::Android.Runtime.JavaList<global::Java.IO.File>.ToLocalJniHandle (attachments);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Slot 0 receives the converted list handle, not the C# list itself.
					__args [0] = new JniArgumentValue (native_attachments);
					__args [1] = new JniArgumentValue ((timestamp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) timestamp).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Ljava/util/Date;)V", this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Ljava/util/Date;)V", this, __args);
				} finally {
			// Deletes the list reference even if creation fails.
			JNIEnv.DeleteLocalRef (native_attachments);
					// Keeps the C# list and the timestamp reachable until the call has finished.
					global::System.GC.KeepAlive (attachments);
					global::System.GC.KeepAlive (timestamp);
				}
			}

		}
	}
}
