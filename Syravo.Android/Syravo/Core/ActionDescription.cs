/*
 * Wraps a Java action description holding a label, an accessibility label and an int icon. The
 * constructor creates and initialises the Java object over JNI and keeps its handle. Each property
 * then calls the matching Java getter on that object, so the values are read from the Java side
 * each time.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Core {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.core']/class[@name='ActionDescription']"
	[global::Android.Runtime.Register ("syravo/core/ActionDescription", DoNotGenerateAcw=true)]
	public sealed class ActionDescription : global::Java.Lang.Object {
		/// <summary>
		/// Java class metadata shared by every member below; all constructor and getter calls
		/// resolve their JNI signatures through it, so the class name must match the Java class
		/// exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/core/ActionDescription", typeof (ActionDescription));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's Java class and managed type to
		/// the Java.Lang.Object base, which uses them when dispatching calls on instances.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or only borrows it.
		/// </summary>
		internal ActionDescription (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.core']/class[@name='ActionDescription']/constructor[@name='ActionDescription' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;I)V", "")]
		public unsafe ActionDescription (string? localizedLabel, string? localizedAccessibilityLabel, int icon) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves the wrapper without a Java peer, so a non-zero Handle means a
			// peer is already attached and a second Java object must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// Both strings become JNI local references, which the finally block releases whether
			// or not construction succeeds.
			IntPtr native_localizedLabel = JNIEnv.NewString (localizedLabel);
			IntPtr native_localizedAccessibilityLabel = JNIEnv.NewString (localizedAccessibilityLabel);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_localizedLabel);
				__args [1] = new JniArgumentValue (native_localizedAccessibilityLabel);
				__args [2] = new JniArgumentValue (icon);
				// Allocation, binding the handle and running the Java constructor happen in this
				// order, so the wrapper owns the handle before the Java constructor runs.
				JniObjectReference native_init = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;I)V", ((object) this).GetType (), __args);
				SetHandle (native_init.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;I)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_localizedLabel);
				JNIEnv.DeleteLocalRef (native_localizedAccessibilityLabel);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='ActionDescription']/method[@name='getIcon' and count(parameter)=0]"
		public unsafe int Icon {
			[Register ("getIcon", "()I", "")]
			get {
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getIcon.()I", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='ActionDescription']/method[@name='getLocalizedAccessibilityLabel' and count(parameter)=0]"
		public unsafe string? LocalizedAccessibilityLabel {
			[Register ("getLocalizedAccessibilityLabel", "()Ljava/lang/String;", "")]
			get {
				// TransferLocalRef lets GetString free the returned local reference once it has
				// read the text into a managed string.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getLocalizedAccessibilityLabel.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.core']/class[@name='ActionDescription']/method[@name='getLocalizedLabel' and count(parameter)=0]"
		public unsafe string? LocalizedLabel {
			[Register ("getLocalizedLabel", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getLocalizedLabel.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
