/*
 * Binds the Java RequestInfoDataSource class and five classes nested in it to managed types. Each
 * managed type joins the outer and inner Java names, as in RequestInfoDataSourceDisk. Every
 * binding ties its Java class to the managed type through static peer metadata, and each can wrap
 * an existing Java handle. Only Disk and LocalDataSource also create Java objects from managed
 * code: a LocalDataSource is built from a Disk, which takes two executors, a storage object and a
 * cache key. The abstract outer type and every nested type carry the same two names,
 * local_request_infos and remote_request_infos.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support.Requestlist
{
    // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Disk']"
    [global::Android.Runtime.Register ("syravo/support/requestlist/RequestInfoDataSource$Disk", DoNotGenerateAcw=true)]
    public class RequestInfoDataSourceDisk : global::Java.Lang.Object {

        /// <summary>
        /// Handle of the Java class, read from this type's peer metadata.
        /// </summary>
        internal new static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Exposes the peer metadata that the base object uses for member lookups.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Declared class handle, from the same metadata as class_ref.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java Disk object already in existence. The transfer value says whether the peer
        /// owns the reference.
        /// </summary>
        protected RequestInfoDataSourceDisk (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// JNI name with $, tying this managed type to the nested Java class.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestInfoDataSource$Disk", typeof (RequestInfoDataSourceDisk));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Disk']/constructor[@name='RequestInfoDataSource.Disk' and count(parameter)=4 and parameter[1][@type='java.util.concurrent.Executor'] and parameter[2][@type='java.util.concurrent.Executor'] and parameter[3][@type='syravo.support.SupportUiStorage'] and parameter[4][@type='java.lang.String']]"
        [global::Android.Runtime.Register (".ctor", "(Ljava/util/concurrent/Executor;Ljava/util/concurrent/Executor;Lsyravo/support/SupportUiStorage;Ljava/lang/String;)V", "")]
        public unsafe RequestInfoDataSourceDisk (global::Java.Util.Concurrent.IExecutor? mainThreadExecutor, global::Java.Util.Concurrent.IExecutor? backgroundThreadExecutor, global::Syravo.Support.SupportUiStorage? supportUiStorage, string cacheKey) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a Java object is already attached to this peer, a second one is not created.
            if (Handle != IntPtr.Zero)
                return;

            // The only argument that needs a new JNI reference. The finally block deletes it.
            var native_cacheKey = global::Android.Runtime.JNIEnv.NewString (cacheKey);
            try {
                const string __id = "(Ljava/util/concurrent/Executor;Ljava/util/concurrent/Executor;Lsyravo/support/SupportUiStorage;Ljava/lang/String;)V";
            	JniArgumentValue* __args = stackalloc JniArgumentValue [4];
            	// The executors are cast to Java.Lang.Object to reach their handles. A null
            	// executor is passed to Java as a null reference.
            	__args [0] = new JniArgumentValue (mainThreadExecutor == null ? IntPtr.Zero : ((global::Java.Lang.Object) mainThreadExecutor).Handle);
            	__args [1] = new JniArgumentValue (backgroundThreadExecutor == null ? IntPtr.Zero : ((global::Java.Lang.Object) backgroundThreadExecutor).Handle);
            	// The storage wrapper is passed by its own handle, so it is kept alive rather than
            	// deleted.
            	__args [2] = new JniArgumentValue (supportUiStorage == null ? IntPtr.Zero : supportUiStorage.Handle);
            	__args [3] = new JniArgumentValue (native_cacheKey);
            	// Argument slots 0 to 3 must match the order in the signature: Executor, Executor,
            	// SupportUiStorage, String.
            	var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
            	// The peer takes ownership of the new object's local reference before creation is
            	// finished.
            	SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            	_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
            	// The cache key reference is freed even if the Java constructor throws.
            	global::Android.Runtime.JNIEnv.DeleteLocalRef (native_cacheKey);
            	// The wrappers' handles are in the argument block only as raw values. Keeping the
            	// wrappers alive until here stops their Java references being released during the
            	// call.
            	System.GC.KeepAlive (mainThreadExecutor);
            	System.GC.KeepAlive (backgroundThreadExecutor);
            	System.GC.KeepAlive (supportUiStorage);
            }
        }

        /// <summary>
        /// Repeats the outer type's LOCAL and REMOTE values under this nested type. Changing one
        /// copy without the others would make them disagree.
        /// </summary>
        public static class InterfaceConsts {
            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Disk']/field[@name='LOCAL']"
            [Register ("LOCAL")]
            public const string Local = "local_request_infos";

            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Disk']/field[@name='REMOTE']"
            [Register ("REMOTE")]
            public const string Remote = "remote_request_infos";
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$LocalDataSource']"
    [global::Android.Runtime.Register ("syravo/support/requestlist/RequestInfoDataSource$LocalDataSource", DoNotGenerateAcw=true)]
    public class RequestInfoDataSourceLocalDataSource : global::Java.Lang.Object {

        /// <summary>
        /// Class handle for the nested LocalDataSource Java type.
        /// </summary>
        internal new static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Same peer metadata as the class handle above.
        /// </summary>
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
        /// Wraps an existing Java LocalDataSource handle.
        /// </summary>
        protected RequestInfoDataSourceLocalDataSource (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Registers the JNI name of the nested Java class.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestInfoDataSource$LocalDataSource", typeof (RequestInfoDataSourceLocalDataSource));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$LocalDataSource']/constructor[@name='RequestInfoDataSource.LocalDataSource' and count(parameter)=1 and parameter[1][@type='syravo.support.requestlist.RequestInfoDataSource.Disk']]"
        [global::Android.Runtime.Register (".ctor", "(Lsyravo/support/requestlist/RequestInfoDataSource$Disk;)V", "")]
        public unsafe RequestInfoDataSourceLocalDataSource (global::Syravo.Support.Requestlist.RequestInfoDataSourceDisk disk) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // An already-attached handle means construction is complete.
            if (Handle != IntPtr.Zero)
                return;

            // Nothing here creates a JNI reference, so the finally block only has to keep the Disk
            // wrapper alive.
            try {
                const string __id = "(Lsyravo/support/requestlist/RequestInfoDataSource$Disk;)V";
            	JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            	// The Disk's existing handle is used, and a null Disk becomes a null Java
            	// reference.
            	__args [0] = new JniArgumentValue (disk == null ? IntPtr.Zero : disk.Handle);
            	var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
            	SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            	// Second creation step, using the same one-argument signature as the first.
            	_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
            	// Keeps the Disk peer reachable until the Java constructor has used its handle.
            	System.GC.KeepAlive (disk);
            }
        }

        /// <summary>
        /// Same two constant values as the outer type.
        /// </summary>
        public static class InterfaceConsts {
            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$LocalDataSource']/field[@name='LOCAL']"
            [Register ("LOCAL")]
            public const string Local = "local_request_infos";

            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$LocalDataSource']/field[@name='REMOTE']"
            [Register ("REMOTE")]
            public const string Remote = "remote_request_infos";
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Network']"
    [global::Android.Runtime.Register ("syravo/support/requestlist/RequestInfoDataSource$Network", DoNotGenerateAcw=true)]
    public class RequestInfoDataSourceNetwork : global::Java.Lang.Object {

        /// <summary>
        /// Class handle for the nested Network Java type.
        /// </summary>
        internal new static IntPtr class_ref {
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
        /// The only constructor, so managed code can wrap a Java Network object but cannot create
        /// one.
        /// </summary>
        protected RequestInfoDataSourceNetwork (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Links this managed type to the nested Network Java class.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestInfoDataSource$Network", typeof (RequestInfoDataSourceNetwork));

        /// <summary>
        /// Same values as RequestInfoDataSource.Local and Remote.
        /// </summary>
        public static class InterfaceConsts {
            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Network']/field[@name='LOCAL']"
            [Register ("LOCAL")]
            public const string Local = "local_request_infos";

            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Network']/field[@name='REMOTE']"
            [Register ("REMOTE")]
            public const string Remote = "remote_request_infos";
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$RemoteDataSource']"
    [global::Android.Runtime.Register ("syravo/support/requestlist/RequestInfoDataSource$RemoteDataSource", DoNotGenerateAcw=true)]
    public class RequestInfoDataSourceRemoteDataSource : global::Java.Lang.Object {

        /// <summary>
        /// Class handle for the nested RemoteDataSource Java type.
        /// </summary>
        internal new static IntPtr class_ref {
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
        /// Managed code can only wrap an existing Java RemoteDataSource, because no creating
        /// constructor exists.
        /// </summary>
        protected RequestInfoDataSourceRemoteDataSource (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Peer metadata for the nested RemoteDataSource class.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestInfoDataSource$RemoteDataSource", typeof (RequestInfoDataSourceRemoteDataSource));

        /// <summary>
        /// Same LOCAL and REMOTE values as the other nested types.
        /// </summary>
        public static class InterfaceConsts {
            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$RemoteDataSource']/field[@name='LOCAL']"
            [Register ("LOCAL")]
            public const string Local = "local_request_infos";

            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$RemoteDataSource']/field[@name='REMOTE']"
            [Register ("REMOTE")]
            public const string Remote = "remote_request_infos";
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Repository']"
    [global::Android.Runtime.Register ("syravo/support/requestlist/RequestInfoDataSource$Repository", DoNotGenerateAcw=true)]
    public class RequestInfoDataSourceRepository : global::Java.Lang.Object {

        /// <summary>
        /// Class handle for the nested Repository Java type.
        /// </summary>
        internal new static IntPtr class_ref {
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
        /// Wraps an existing Java Repository. Managed code has no constructor that creates one.
        /// </summary>
        protected RequestInfoDataSourceRepository (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Ties this managed type to the nested Repository Java class.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("syravo/support/requestlist/RequestInfoDataSource$Repository", typeof (RequestInfoDataSourceRepository));

        /// <summary>
        /// Same two constant values repeated for the Repository type.
        /// </summary>
        public static class InterfaceConsts {
            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Repository']/field[@name='LOCAL']"
            [Register ("LOCAL")]
            public const string Local = "local_request_infos";

            // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource$Repository']/field[@name='REMOTE']"
            [Register ("REMOTE")]
            public const string Remote = "remote_request_infos";
        }
    }

    /// <summary>
    /// Abstract managed side of the outer Java class. It serves here only as a holder for the LOCAL
    /// and REMOTE names.
    /// </summary>
    [global::Android.Runtime.Register ("syravo/support/requestlist/RequestInfoDataSource", DoNotGenerateAcw=true)]
    public abstract class RequestInfoDataSource : global::Java.Lang.Object
    {
        // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource']/field[@name='LOCAL']"
        [Register ("LOCAL")]
        public const string Local = (string) "local_request_infos";

        // Metadata.xml XPath class reference: path="/api/package[@name='syravo.support.requestlist']/class[@name='RequestInfoDataSource']/field[@name='REMOTE']"
        [Register ("REMOTE")]
        public const string Remote = (string) "remote_request_infos";

        /// <summary>
        /// The internal constructor means only code in this assembly can derive from the type.
        /// </summary>
        internal RequestInfoDataSource () {}
    }

    /// <summary>
    /// Registers the same Java class as RequestInfoDataSource. With the error flag set, any use of
    /// this type fails at build time.
    /// </summary>
    [global::Android.Runtime.Register ("syravo/support/requestlist/RequestInfoDataSource", DoNotGenerateAcw=true)]
    [global::System.Obsolete ("Use the 'RequestInfoDataSource' type. This type will be removed in a future release.", true)]
    public abstract class RequestInfoDataSourceConsts : global::Syravo.Support.Requestlist.RequestInfoDataSource
    {
        /// <summary>
        /// A private constructor means this type can be neither created nor derived from.
        /// </summary>
        private RequestInfoDataSourceConsts ()
        {
        }
    }
}
