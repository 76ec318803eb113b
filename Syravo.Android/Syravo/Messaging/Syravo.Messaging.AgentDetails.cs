/*
 * Wraps the Java class syravo.messaging.AgentDetails so managed code can construct one from a
 * name, an id and a bot flag, and read those values back through JNI. The constructor turns the
 * arguments into JNI values, creates the Java object and binds its reference to this peer. Each
 * property getter calls the matching Java method. Each n_ callback runs the other way, letting a
 * Java call reach a managed override of the property. Its delegate is built once by the
 * Get...Handler method named in that property's Register attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='AgentDetails']"
	[global::Android.Runtime.Register ("syravo/messaging/AgentDetails", DoNotGenerateAcw=true)]
	public class AgentDetails : global::Java.Lang.Object, global::Java.IO.ISerializable {
		/// <summary>
		/// Handle of the Java class, taken from the shared _members table that every JNI call in
		/// this class goes through.
		/// </summary>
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
		/// Used by the runtime to wrap an existing Java instance; transfer says whether this peer
		/// takes over the given reference.
		/// </summary>
		protected AgentDetails (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Resolves members by JNI class name; each invoke below looks its method up by a
		/// "name.signature" key within this class.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/messaging/AgentDetails", typeof (AgentDetails));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='AgentDetails']/constructor[@name='AgentDetails' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Z)V", "")]
		public unsafe AgentDetails (string agentName, string agentId, bool isBot) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this peer, so no second
			// Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// Both strings become JNI local references that must be released; the finally block
			// deletes them even if construction throws.
			IntPtr native_agentName = JNIEnv.NewString (agentName);
			IntPtr native_agentId = JNIEnv.NewString (agentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_agentName);
				__args [1] = new JniArgumentValue (native_agentId);
				__args [2] = new JniArgumentValue (isBot);
				// StartCreateInstance yields the Java object, and SetHandle binds it to this peer,
				// taking over the local reference. Only then does FinishCreateInstance complete
				// construction with the same signature and arguments.
				var __o = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Z)V", GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_agentName);
				JNIEnv.DeleteLocalRef (native_agentId);
			}
		}

		/// <summary>
		/// Cached callback delegate, built on first request by GetGetAgentIdHandler, which the
		/// Register attribute on AgentId names so Java calls to getAgentId can reach a managed
		/// override.
		/// </summary>
		static Delegate cb_getAgentId;
		static Delegate GetGetAgentIdHandler ()
		{
			if (cb_getAgentId == null)
				cb_getAgentId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAgentId);
			return cb_getAgentId;
		}

		static IntPtr n_GetAgentId (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the Java receiver without taking ownership of its
			// reference, reads AgentId (possibly overridden) and returns it to Java as a new
			// string reference.
			return JNIEnv.NewString (Java.Lang.Object.GetObject<Syravo.Messaging.AgentDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AgentId);
		}

		static Delegate cb_getAgentName;
		static Delegate GetGetAgentNameHandler ()
		{
			if (cb_getAgentName == null)
				cb_getAgentName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAgentName);
			return cb_getAgentName;
		}

		static IntPtr n_GetAgentName (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (Java.Lang.Object.GetObject<Syravo.Messaging.AgentDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AgentName);
		}

		static Delegate cb_isBot;
		static Delegate GetIsBotHandler ()
		{
			if (cb_isBot == null)
				cb_isBot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsBot);
			return cb_isBot;
		}

		static bool n_IsBot (IntPtr jnienv, IntPtr native__this)
		{
			// Same path as n_GetAgentId, but the boolean goes back directly with no reference to
			// create.
			return Java.Lang.Object.GetObject<Syravo.Messaging.AgentDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsBot;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='AgentDetails']/method[@name='getAgentId' and count(parameter)=0]"
		public virtual unsafe string AgentId {
			[Register ("getAgentId", "()Ljava/lang/String;", "GetGetAgentIdHandler")]
			get {
				// The returned local reference is handed to GetString with TransferLocalRef, so it
				// is released once converted to a managed string.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAgentId.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='AgentDetails']/method[@name='getAgentName' and count(parameter)=0]"
		public virtual unsafe string AgentName {
			[Register ("getAgentName", "()Ljava/lang/String;", "GetGetAgentNameHandler")]
			get {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAgentName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='AgentDetails']/method[@name='isBot' and count(parameter)=0]"
		public virtual unsafe bool IsBot {
			[Register ("isBot", "()Z", "GetIsBotHandler")]
			get {
				// Booleans need no reference handling; the value comes straight back from the
				// virtual call.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isBot.()Z", this, null);
			}
		}

	}
}
