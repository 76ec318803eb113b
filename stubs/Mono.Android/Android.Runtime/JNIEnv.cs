// Stand-in for Mono.Android's JNIEnv, JValue and JNINativeWrapper (no Android runtime here): the JNI
// calls the bindings make, answered by the stand-in VM (JavaVM.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Android.Runtime {

	[StructLayout (LayoutKind.Explicit)]
	public struct JValue {
		[FieldOffset (0)] bool z;
		[FieldOffset (0)] int i;
		[FieldOffset (0)] long j;
		[FieldOffset (0)] IntPtr l;

		public JValue (bool value) : this () { z = value; }
		public JValue (int value) : this () { i = value; }
		public JValue (long value) : this () { j = value; }
		public JValue (IntPtr value) : this () { l = value; }
	}

	public static class JNINativeWrapper {
		// The Java side calls the marshal delegate directly; there is no Java exception to translate.
		public static Delegate CreateDelegate (Delegate dlg)
		{
			if (dlg == null)
				throw new ArgumentNullException (nameof (dlg));
			return dlg;
		}
	}

	public static class JNIEnv {
		static readonly Dictionary<IntPtr, string> methods = new Dictionary<IntPtr, string> ();
		static readonly Dictionary<string, IntPtr> methodIds = new Dictionary<string, IntPtr> ();

		public static IntPtr NewString (string text)
		{
			return text == null ? IntPtr.Zero : JavaVM.NewObject ("java/lang/String", text);
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var instance = JavaVM.Deref (value);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaVM.DeleteRef (value);
			return instance?.Value as string;
		}

		public static void DeleteLocalRef (IntPtr jobject) => JavaVM.DeleteRef (jobject);
		public static void DeleteGlobalRef (IntPtr jobject) => JavaVM.DeleteRef (jobject);
		public static IntPtr NewGlobalRef (IntPtr jobject) => JavaVM.NewRef (JavaVM.Deref (jobject));

		// A peer made on the managed side gets its Java object when it first crosses into Java.
		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			if (value == null)
				return IntPtr.Zero;
			if (value.Handle == IntPtr.Zero && value is Java.Lang.Object peer)
				peer.CreateJavaObject ();
			return NewGlobalRef (value.Handle);
		}

		public static IntPtr GetObjectClass (IntPtr jobject) => NewGlobalRef (JavaVM.ClassRef (JavaVM.ClassOf (jobject)));

		public static string GetClassNameFromInstance (IntPtr jobject) => JavaVM.ClassOf (jobject).Replace ('/', '.');

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			return JavaVM.IsInstanceOf (JavaVM.ClassOf (obj), (string) JavaVM.Deref (clazz).Value);
		}

		/// <summary>
		/// The class argument is ignored, so a name and signature get the same id in every class,
		/// and ids count up from 1 in first-request order; JNI resolves a method per class and
		/// fails for one the class lacks.
		/// </summary>
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			var member = name + "." + signature;
			lock (methods) {
				if (!methodIds.TryGetValue (member, out var id)) {
					methodIds.Add (member, id = new IntPtr (methods.Count + 1));
					methods.Add (id, member);
				}
				return id;
			}
		}

		static string Method (IntPtr jmethod)
		{
			lock (methods)
				return methods [jmethod];
		}

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => JavaVM.InvokeObject (JavaVM.ClassOf (jobject), Method (jmethod));
		/// <summary>
		/// This overload and the void one below drop the argument array, so the Java method gets
		/// none of the values JNI would pass it.
		/// </summary>
		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => CallObjectMethod (jobject, jmethod);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => JavaVM.Invoke (JavaVM.ClassOf (jobject), Method (jmethod));
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => CallVoidMethod (jobject, jmethod);

		/// <summary>
		/// Always gives 0 whatever the Java side does, where JNI returns the method's own int
		/// result.
		/// </summary>
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod)
		{
			JavaVM.Invoke (JavaVM.ClassOf (jobject), Method (jmethod));
			return 0;
		}

		// Arrays: a Java array object holding its elements as the Java side sees them.
		public static IntPtr NewArray<T> (T [] array)
		{
			if (array == null)
				return IntPtr.Zero;
			return JavaVM.NewObject ("[L" + JavaVM.JavaName (typeof (T)) + ";", array.Select (e => JavaVM.ToJava (e)).ToArray ());
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			var instance = JavaVM.Deref (array_ptr);
			if (instance == null)
				return null;
			var items = instance.Value as object [] ?? Array.Empty<object> ();
			var result = Array.CreateInstance (element_type, items.Length);
			for (int i = 0; i < items.Length; i++)
				result.SetValue (JavaVM.FromJava (items [i], element_type), i);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaVM.DeleteRef (array_ptr);
			return result;
		}

		public static void CopyArray<T> (IntPtr src, T [] dest)
		{
			var items = JavaVM.Deref (src)?.Value as object [] ?? Array.Empty<object> ();
			for (int i = 0; i < Math.Min (items.Length, dest.Length); i++)
				dest [i] = (T) JavaVM.FromJava (items [i], typeof (T));
		}

		public static void CopyArray<T> (T [] src, IntPtr dest)
		{
			var items = JavaVM.Deref (dest)?.Value as object [];
			if (items == null)
				return;
			for (int i = 0; i < Math.Min (items.Length, src.Length); i++)
				items [i] = JavaVM.ToJava (src [i]);
		}
	}
}
