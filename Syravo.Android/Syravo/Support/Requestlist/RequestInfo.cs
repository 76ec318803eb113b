/*
 * Binds the Java RequestInfo class and its nested AgentInfo and MessageInfo classes as managed
 * peers, so a request and its agents and messages can be built and read from C#. Each constructor
 * turns its arguments into JNI references, then creates the Java object in two steps with the same
 * signature string, and adopts the resulting handle. It releases the temporary references in a
 * finally block. Each getter makes a virtual Java call and converts the returned local reference
 * into a managed value. A paired static callback, found by the name in the Register attribute,
 * serves the same getter when Java calls a managed override.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist
{
    // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo']"
    [global::Android.Runtime.Register("syravo/support/requestlist/RequestInfo", DoNotGenerateAcw = true)]
    public class RequestInfo : global::Java.Lang.Object
    {

        /// <summary>
        /// Handle of the Java class, read from the shared peer metadata. It hides the base member
        /// of the same name.
        /// </summary>
        internal new static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Unlike the interface invoker, this uses the declared class handle rather than the
        /// object's runtime class.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when wrapping an existing Java object. The transfer value decides whether this peer
        /// takes over the handle or only borrows it.
        /// </summary>
        protected RequestInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        /// <summary>
        /// Links the managed type to the JNI class name. Every constructor and getter in this class
        /// resolves its Java member through this object.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/support/requestlist/RequestInfo", typeof(RequestInfo));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo']/constructor[@name='RequestInfo' and count(parameter)=9 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.support.RequestStatus'] and parameter[4][@type='boolean'] and parameter[5][@type='java.util.Date'] and parameter[6][@type='java.util.List&lt;syravo.support.requestlist.RequestInfo.AgentInfo&gt;'] and parameter[7][@type='syravo.support.requestlist.RequestInfo.MessageInfo'] and parameter[8][@type='syravo.support.requestlist.RequestInfo.MessageInfo'] and parameter[9][@type='java.util.Set&lt;java.lang.String&gt;']]"
        [global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;Lsyravo/support/RequestStatus;ZLjava/util/Date;Ljava/util/List;Lsyravo/support/requestlist/RequestInfo$MessageInfo;Lsyravo/support/requestlist/RequestInfo$MessageInfo;Ljava/util/Set;)V", "")]
        public unsafe RequestInfo(string localId, string remoteId, global::Syravo.Support.RequestStatus? requestStatus, bool unread, global::Java.Util.Date? lastUpdated, global::System.Collections.Generic.IList<global::Syravo.Support.Requestlist.RequestInfo.AgentInfo>? agentInfos, global::Syravo.Support.Requestlist.RequestInfo.MessageInfo? firstMessageInfo, global::Syravo.Support.Requestlist.RequestInfo.MessageInfo? lastMessageInfo, global::System.Collections.Generic.ICollection<string>? failedMessageIds) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means a Java object is already bound to this peer, so a second one
            // must not be created.
            if (Handle != IntPtr.Zero)
                return;

            // These are new local references owned by this constructor. The finally block deletes
            // them whether or not creation succeeds.
            var native_localId = JNIEnv.NewString(localId);
            var native_remoteId = JNIEnv.NewString(remoteId);
            // The managed list and set are turned into Java collection handles, because JNI
            // arguments can only carry object references.
            var native_agentInfos = JavaList<global::Syravo.Support.Requestlist.RequestInfo.AgentInfo>.ToLocalJniHandle(agentInfos);
            var native_failedMessageIds = JavaSet<string>.ToLocalJniHandle(failedMessageIds);
            try
            {
                const string __id = "(Ljava/lang/String;Ljava/lang/String;Lsyravo/support/RequestStatus;ZLjava/util/Date;Ljava/util/List;Lsyravo/support/requestlist/RequestInfo$MessageInfo;Lsyravo/support/requestlist/RequestInfo$MessageInfo;Ljava/util/Set;)V";
                // The nine slots must follow the JNI signature order exactly: String, String,
                // RequestStatus, boolean (Z), Date, List, MessageInfo, MessageInfo, Set.
                JniArgumentValue* __args = stackalloc JniArgumentValue[9];
                __args[0] = new JniArgumentValue(native_localId);
                __args[1] = new JniArgumentValue(native_remoteId);
                // Already-bound peers are passed by their existing handle, and null becomes a null
                // Java reference. These handles are not deleted afterwards because the wrappers
                // still own them.
                __args[2] = new JniArgumentValue(requestStatus == null ? IntPtr.Zero : ((global::Java.Lang.Object)requestStatus).Handle);
                // The unread flag travels as a JNI boolean, matching the Z in the signature.
                __args[3] = new JniArgumentValue(unread);
                __args[4] = new JniArgumentValue(lastUpdated == null ? IntPtr.Zero : ((global::Java.Lang.Object)lastUpdated).Handle);
                __args[5] = new JniArgumentValue(native_agentInfos);
                __args[6] = new JniArgumentValue(firstMessageInfo == null ? IntPtr.Zero : firstMessageInfo.Handle);
                __args[7] = new JniArgumentValue(lastMessageInfo == null ? IntPtr.Zero : lastMessageInfo.Handle);
                __args[8] = new JniArgumentValue(native_failedMessageIds);
                // The runtime type is passed so that a managed subclass is created through its own
                // Java counterpart instead of the base class.
                var __r = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), __args);
                // The peer takes ownership of the new object's local reference. It must be
                // attached before FinishCreateInstance runs.
                SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                // Completes the two-step creation. The signature and argument block must be the
                // same as in StartCreateInstance.
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                // The object-wrapper arguments are not deleted here, because only the references
                // created above for strings and collections belong to this method.
                JNIEnv.DeleteLocalRef(native_localId);
                JNIEnv.DeleteLocalRef(native_remoteId);
                JNIEnv.DeleteLocalRef(native_agentInfos);
                JNIEnv.DeleteLocalRef(native_failedMessageIds);
                // Only raw handles sit in the argument block. Keeping the wrappers reachable until
                // here stops them being collected, and their Java references released, while the
                // call is still running.
                GC.KeepAlive(requestStatus);
                GC.KeepAlive(lastUpdated);
                GC.KeepAlive(agentInfos);
                GC.KeepAlive(firstMessageInfo);
                GC.KeepAlive(lastMessageInfo);
                GC.KeepAlive(failedMessageIds);
            }
        }

        static Delegate cb_getAgentInfos;
#pragma warning disable 0169
        /// <summary>
        /// Named by the Register attribute on AgentInfos. The callback delegate is built once and
        /// cached.
        /// </summary>
        static Delegate GetGetAgentInfosHandler()
        {
            if (cb_getAgentInfos == null)
                cb_getAgentInfos = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetAgentInfos);
            return cb_getAgentInfos;
        }

        /// <summary>
        /// Entry point for Java calling getAgentInfos on a managed subclass. It finds the peer
        /// without taking ownership of the handle and reads the possibly overridden property.
        /// </summary>
        static IntPtr n_GetAgentInfos(IntPtr jnienv, IntPtr native__this)
        {
            // The managed list is returned as a new local Java list reference, which Java then
            // owns.
            return JavaList<global::Syravo.Support.Requestlist.RequestInfo.AgentInfo>.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.RequestInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AgentInfos);
        }
#pragma warning restore 0169

        public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Support.Requestlist.RequestInfo.AgentInfo> AgentInfos
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo']/method[@name='getAgentInfos' and count(parameter)=0]"
            [Register("getAgentInfos", "()Ljava/util/List;", "GetGetAgentInfosHandler")]
            get
            {
                // The ID combines the method name and JNI signature, and the peer metadata uses it
                // to look up the method.
                const string __id = "getAgentInfos.()Ljava/util/List;";
                try
                {
                    // A virtual call, so an override in a Java subclass is honoured.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // TransferLocalRef hands the returned reference to the managed list wrapper,
                    // which releases it.
                    return JavaList<global::Syravo.Support.Requestlist.RequestInfo.AgentInfo>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getLocalId;
#pragma warning disable 0169
        static Delegate GetGetLocalIdHandler()
        {
            if (cb_getLocalId == null)
                cb_getLocalId = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetLocalId);
            return cb_getLocalId;
        }

        static IntPtr n_GetLocalId(IntPtr jnienv, IntPtr native__this)
        {
            // Returns the managed string as a new Java string handle for the Java caller.
            return JNIEnv.NewString(global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.RequestInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).LocalId);
        }
#pragma warning restore 0169

        public virtual unsafe string LocalId
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo']/method[@name='getLocalId' and count(parameter)=0]"
            [Register("getLocalId", "()Ljava/lang/String;", "GetGetLocalIdHandler")]
            get
            {
                const string __id = "getLocalId.()Ljava/lang/String;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Converts the returned Java string into a managed string, then releases the
                    // local reference.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getRemoteId;
#pragma warning disable 0169
        static Delegate GetGetRemoteIdHandler()
        {
            if (cb_getRemoteId == null)
                cb_getRemoteId = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetRemoteId);
            return cb_getRemoteId;
        }

        static IntPtr n_GetRemoteId(IntPtr jnienv, IntPtr native__this)
        {
            // Follows the same path as n_GetLocalId, but for the remote identifier.
            return JNIEnv.NewString(global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.RequestInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).RemoteId);
        }
#pragma warning restore 0169

        public virtual unsafe string RemoteId
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo']/method[@name='getRemoteId' and count(parameter)=0]"
            [Register("getRemoteId", "()Ljava/lang/String;", "GetGetRemoteIdHandler")]
            get
            {
                const string __id = "getRemoteId.()Ljava/lang/String;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Reads the same way as LocalId, through the getRemoteId signature.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getRequestStatus;
#pragma warning disable 0169
        static Delegate GetGetRequestStatusHandler()
        {
            if (cb_getRequestStatus == null)
                cb_getRequestStatus = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetRequestStatus);
            return cb_getRequestStatus;
        }

        static IntPtr n_GetRequestStatus(IntPtr jnienv, IntPtr native__this)
        {
            // Hands Java a fresh local reference to the status object behind the managed value.
            return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Syravo.Support.Requestlist.RequestInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).RequestStatus);
        }
#pragma warning restore 0169

        public virtual unsafe global::Syravo.Support.RequestStatus RequestStatus
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo']/method[@name='getRequestStatus' and count(parameter)=0]"
            [Register("getRequestStatus", "()Lsyravo/support/RequestStatus;", "GetGetRequestStatusHandler")]
            get
            {
                const string __id = "getRequestStatus.()Lsyravo/support/RequestStatus;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Reuses a peer for the returned status if one is registered; otherwise it
                    // wraps the reference and takes ownership of it.
                    return global::Java.Lang.Object.GetObject<global::Syravo.Support.RequestStatus>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo.AgentInfo']"
        [global::Android.Runtime.Register("syravo/support/requestlist/RequestInfo$AgentInfo", DoNotGenerateAcw = true)]
        public class AgentInfo : global::Java.Lang.Object
        {

            /// <summary>
            /// Class handle of the nested Java type, whose JNI name uses $ to separate the outer
            /// and inner class.
            /// </summary>
            internal new static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java AgentInfo without calling any Java constructor.
            /// </summary>
            protected AgentInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            { }

            /// <summary>
            /// The JNI name includes the outer class, which matches the Register attribute on this
            /// type.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("syravo/support/requestlist/RequestInfo$AgentInfo", typeof(AgentInfo));

            // Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo.AgentInfo']/constructor[@name='RequestInfo.AgentInfo' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
            [global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
            public unsafe AgentInfo(string id, string name, string avatar) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // A handle that is already bound means construction has happened, so the Java
                // constructor is skipped.
                if (Handle != IntPtr.Zero)
                    return;

                // All three string arguments become local references that are released in the
                // finally block.
                var native_id = JNIEnv.NewString(id);
                var native_name = JNIEnv.NewString(name);
                var native_avatar = JNIEnv.NewString(avatar);
                try
                {
                    const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    __args[0] = new JniArgumentValue(native_id);
                    __args[1] = new JniArgumentValue(native_name);
                    __args[2] = new JniArgumentValue(native_avatar);
                    // Creates the Java object from the three-string signature, passing the runtime
                    // type so a subclass is built through its own Java class.
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), __args);
                    SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // Only the string references are deleted. This constructor takes no object
                    // wrappers, so it has nothing to keep alive.
                    JNIEnv.DeleteLocalRef(native_id);
                    JNIEnv.DeleteLocalRef(native_name);
                    JNIEnv.DeleteLocalRef(native_avatar);
                }
            }
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo.MessageInfo']"
        [global::Android.Runtime.Register("syravo/support/requestlist/RequestInfo$MessageInfo", DoNotGenerateAcw = true)]
        public class MessageInfo : global::Java.Lang.Object
        {

            internal new static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java MessageInfo handle.
            /// </summary>
            protected MessageInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            { }

            static readonly JniPeerMembers _members = new XAPeerMembers("syravo/support/requestlist/RequestInfo$MessageInfo", typeof(MessageInfo));

            // Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfo.MessageInfo']/constructor[@name='RequestInfo.MessageInfo' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Date'] and parameter[3][@type='java.lang.String']]"
            [global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;Ljava/util/Date;Ljava/lang/String;)V", "")]
            public unsafe MessageInfo(string id, global::Java.Util.Date? date, string? body) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Skips creation when a Java object is already attached to this peer.
                if (Handle != IntPtr.Zero)
                    return;

                var native_id = JNIEnv.NewString(id);
                // The nullable body goes through the same string conversion as the id.
                var native_body = JNIEnv.NewString(body);
                try
                {
                    const string __id = "(Ljava/lang/String;Ljava/util/Date;Ljava/lang/String;)V";
                    JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                    __args[0] = new JniArgumentValue(native_id);
                    // The date is passed by its existing handle, so it is kept alive below rather
                    // than deleted. A missing date becomes a null Java reference.
                    __args[1] = new JniArgumentValue(date == null ? IntPtr.Zero : ((global::Java.Lang.Object)date).Handle);
                    __args[2] = new JniArgumentValue(native_body);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), __args);
                    SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_id);
                    JNIEnv.DeleteLocalRef(native_body);
                    // Keeps the date wrapper reachable until the JNI call has finished using its
                    // raw handle.
                    GC.KeepAlive(date);
                }
            }
        }
    }
}
