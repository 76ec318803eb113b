// Stand-in for Mono.Android's Java.Lang.Object (no Android runtime here): the managed peer of a Java
// object in the stand-in VM (Android.Runtime/JavaVM.cs).
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {

	[Register ("java/lang/Object", DoNotGenerateAcw=true)]
	public class Object : IJavaObject, IJavaPeerable, IDisposable {
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;

		/// <summary>
		/// Makes no Java object, unlike Mono.Android's constructor, which does; here
		/// CreateJavaObject makes it later.
		/// </summary>
		public Object ()
		{
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		public JniObjectReference PeerReference => new JniObjectReference (handle);

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => _members.ManagedPeerType;

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handle = JavaVM.Bind (this, value, transfer);
		}

		// The Java object of a peer made on the managed side, of the class its type binds.
		internal void CreateJavaObject ()
		{
			if (handle == IntPtr.Zero)
				SetHandle (JavaVM.NewObject (JavaVM.JavaName (GetType ())), JniHandleOwnership.TransferLocalRef);
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) JavaVM.GetPeer (handle, transfer, typeof (T));
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (handle != IntPtr.Zero)
				JavaVM.Unbind (this, handle);
			handle = IntPtr.Zero;
		}
	}
}
