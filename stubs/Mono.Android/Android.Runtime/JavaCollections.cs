// Stand-in for Mono.Android's JavaList/JavaDictionary/JavaSet marshalling (no Android runtime here):
// a java.util collection in the stand-in VM holds its elements as the Java side sees them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime {

	public static class JavaList<T> {
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var instance = JavaVM.Deref (handle);
			if (instance == null)
				return null;
			// Here and in JavaDictionary the Java collection is copied once into a managed List or
			// Dictionary; Mono.Android's JavaList and JavaDictionary instead wrap the Java object
			// and read through to it.
			var items = (instance.Value as List<object> ?? new List<object> ()).Select (e => (T) JavaVM.FromJava (e, typeof (T))).ToList ();
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaVM.DeleteRef (handle);
			return items;
		}

		public static IntPtr ToLocalJniHandle (IList<T> items)
		{
			if (items == null)
				return IntPtr.Zero;
			return JavaVM.NewObject ("java/util/ArrayList", items.Select (e => JavaVM.ToJava (e)).ToList ());
		}
	}

	public static class JavaSet<T> {
		public static IntPtr ToLocalJniHandle (ICollection<T> items)
		{
			if (items == null)
				return IntPtr.Zero;
			return JavaVM.NewObject ("java/util/HashSet", items.Distinct ().Select (e => JavaVM.ToJava (e)).ToList ());
		}
	}

	public static class JavaDictionary<K, V> {
		public static IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			var instance = JavaVM.Deref (handle);
			if (instance == null)
				return null;
			var result = new Dictionary<K, V> ();
			foreach (var entry in instance.Value as List<KeyValuePair<object, object>> ?? new List<KeyValuePair<object, object>> ())
				result [(K) JavaVM.FromJava (entry.Key, typeof (K))] = (V) JavaVM.FromJava (entry.Value, typeof (V));
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaVM.DeleteRef (handle);
			return result;
		}

		public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary)
		{
			if (dictionary == null)
				return IntPtr.Zero;
			return JavaVM.NewObject ("java/util/HashMap",
				dictionary.Select (e => new KeyValuePair<object, object> (JavaVM.ToJava (e.Key), JavaVM.ToJava (e.Value))).ToList ());
		}
	}
}
