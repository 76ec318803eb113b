// Stand-in for the Java VM behind JNI (no Android runtime here): a table of references to Java-side
// objects, their classes and their managed peers. The Java side of the vendor SDK is absent, so a
// method with no Java side answers its type's default, and an object-valued field or method answers
// a new object of its declared type; every call is recorded in Calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime {

	// One Java-side object: its class, its payload (string, array, list, map) and its managed peer.
	internal sealed class JavaInstance {
		public JavaInstance (string className, object value)
		{
			ClassName = className;
			Value = value;
		}

		public readonly string ClassName;
		public object Value;
		public Java.Lang.Object Peer;
	}

	public static class JavaVM {
		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, JavaInstance> refs = new Dictionary<IntPtr, JavaInstance> ();
		static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<string, JavaInstance> staticFields = new Dictionary<string, JavaInstance> ();
		static readonly Dictionary<string, List<Type>> peerTypes = new Dictionary<string, List<Type>> ();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();
		static readonly List<string> calls = new List<string> ();
		static long next;

		// "class.member.(signature)" of every call that reached the Java side, in order.
		public static IReadOnlyList<string> Calls {
			get { lock (gate) return calls.ToArray (); }
		}

		internal static void Record (string className, string encodedMember)
		{
			lock (gate)
				calls.Add (className + "." + encodedMember);
		}

		internal static IntPtr NewRef (JavaInstance instance)
		{
			if (instance == null)
				return IntPtr.Zero;
			lock (gate) {
				var r = new IntPtr (++next);
				refs.Add (r, instance);
				return r;
			}
		}

		internal static IntPtr NewObject (string className, object value = null)
		{
			return NewRef (new JavaInstance (className, value));
		}

		internal static JavaInstance Deref (IntPtr reference)
		{
			if (reference == IntPtr.Zero)
				return null;
			lock (gate) {
				if (!refs.TryGetValue (reference, out var instance))
					throw new ArgumentException ("Invalid JNI reference 0x" + reference.ToString ("x") + ".", nameof (reference));
				return instance;
			}
		}

		internal static void DeleteRef (IntPtr reference)
		{
			if (reference == IntPtr.Zero)
				return;
			lock (gate)
				refs.Remove (reference);
		}

		// The class object of a JNI class name, one global reference per class.
		internal static IntPtr ClassRef (string className)
		{
			lock (gate) {
				if (!classes.TryGetValue (className, out var r))
					classes.Add (className, r = NewObject ("java/lang/Class", className));
				return r;
			}
		}

		internal static string ClassOf (IntPtr reference)
		{
			var instance = Deref (reference);
			if (instance == null)
				throw new ArgumentNullException (nameof (reference));
			return instance.ClassName;
		}

		// The Java class name a managed peer type binds, from the nearest [Register] in its hierarchy.
		internal static string JavaName (Type type)
		{
			for (var t = type; t != null; t = t.BaseType) {
				var register = t.GetCustomAttribute<RegisterAttribute> (false);
				if (register != null)
					return register.Name;
			}
			return "java/lang/Object";
		}

		// Binds a peer to the object behind reference; answers the peer's own global reference.
		internal static IntPtr Bind (Java.Lang.Object peer, IntPtr reference, JniHandleOwnership transfer)
		{
			var instance = Deref (reference);
			if (instance == null)
				return IntPtr.Zero;
			var global = NewRef (instance);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				DeleteRef (reference);
			if (peer != null)
				lock (gate)
					instance.Peer = peer;
			return global;
		}

		internal static void Unbind (Java.Lang.Object peer, IntPtr global)
		{
			var instance = Deref (global);
			lock (gate)
				if (instance != null && instance.Peer == peer)
					instance.Peer = null;
			DeleteRef (global);
		}

		// The managed peer of reference as type, activating one when the object has none yet.
		internal static object GetPeer (IntPtr reference, JniHandleOwnership transfer, Type type)
		{
			var instance = Deref (reference);
			if (instance == null)
				return null;
			var peer = instance.Peer;
			if (peer != null && type.IsInstanceOfType (peer)) {
				if (transfer != JniHandleOwnership.DoNotTransfer)
					DeleteRef (reference);
				return peer;
			}
			var peerType = PeerType (instance.ClassName, type);
			var ctor = peerType.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new [] { typeof (IntPtr), typeof (JniHandleOwnership) }, null);
			if (ctor == null)
				throw new NotSupportedException ("Unable to activate instance of type " + peerType.FullName +
					": no (IntPtr, JniHandleOwnership) constructor.");
			try {
				return ctor.Invoke (new object [] { reference, transfer });
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		// The managed type to activate for an object of className asked for as type: the registered
		// type of that class, else type itself, or the invoker its [Register] connector names.
		internal static Type PeerType (string className, Type type)
		{
			var candidates = RegisteredTypes (className);
			var mapped = Java.Interop.TypeManager.Lookup (className);
			if (mapped != null && type.IsAssignableFrom (mapped))
				return mapped;
			var registered = candidates.FirstOrDefault (t => !t.IsAbstract && !t.IsInterface && type.IsAssignableFrom (t));
			if (registered != null)
				return registered;
			if (!type.IsAbstract && !type.IsInterface)
				return type;
			var connector = type.GetCustomAttribute<RegisterAttribute> (false)?.Connector;
			var invokerName = string.IsNullOrEmpty (connector) ? type.FullName + "Invoker" : connector.Split (',') [0].Trim ();
			var invoker = Type.GetType (connector ?? invokerName, false) ?? type.Assembly.GetType (invokerName, false);
			if (invoker == null || !type.IsAssignableFrom (invoker))
				throw new NotSupportedException ("No invoker for " + type.FullName + " (" + invokerName + ").");
			return invoker;
		}

		// Scans newly loaded binding assemblies for [Register]ed types, and registers their Java packages
		// (their __TypeRegistrations.RegisterPackages, as the Android runtime does at start-up).
		internal static Type [] RegisteredTypes (string className)
		{
			var registrations = new List<MethodInfo> ();
			lock (gate) {
				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ()) {
					if (!scanned.Add (assembly))
						continue;
					if (assembly != typeof (JavaVM).Assembly &&
						!assembly.GetReferencedAssemblies ().Any (a => a.Name == typeof (JavaVM).Assembly.GetName ().Name))
						continue;
					Type [] types;
					try {
						types = assembly.GetTypes ();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types.Where (t => t != null).ToArray ();
					}
					var registerPackages = assembly.GetType ("Java.Interop.__TypeRegistrations", false)?.GetMethod ("RegisterPackages",
						BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
					if (registerPackages != null)
						registrations.Add (registerPackages);
					foreach (var t in types) {
						var name = t.GetCustomAttribute<RegisterAttribute> (false)?.Name;
						if (name == null || !name.Contains ('/'))
							continue;
						if (!peerTypes.TryGetValue (name, out var list))
							peerTypes.Add (name, list = new List<Type> ());
						list.Add (t);
					}
				}
			}
			foreach (var registerPackages in registrations)
				registerPackages.Invoke (null, null);
			lock (gate)
				return peerTypes.TryGetValue (className, out var found) ? found.ToArray () : Array.Empty<Type> ();
		}

		// Whether an object of className is a classToTest: the same class, java/lang/Object, or managed
		// peer types that derive from one another. With no Java side for either class, the declared type stands.
		internal static bool IsInstanceOf (string className, string classToTest)
		{
			if (className == classToTest || classToTest == "java/lang/Object")
				return true;
			var have = RegisteredTypes (className);
			var want = RegisteredTypes (classToTest);
			if (have.Length == 0 || want.Length == 0)
				return true;
			return have.Any (h => want.Any (w => w.IsAssignableFrom (h)));
		}

		// A call with no Java side: records it and answers the value of the member's declared type.
		internal static IntPtr InvokeObject (string className, string encodedMember)
		{
			Record (className, encodedMember);
			return NewObjectOfType (ReturnType (encodedMember));
		}

		internal static void Invoke (string className, string encodedMember)
		{
			Record (className, encodedMember);
		}

		// A static field holds one value: the first read makes it, later reads see the same object.
		internal static IntPtr GetStaticObject (string className, string encodedMember)
		{
			Record (className, encodedMember);
			var key = className + "." + encodedMember;
			JavaInstance value;
			lock (gate) {
				if (!staticFields.TryGetValue (key, out value)) {
					var made = NewObjectOfType (encodedMember.Substring (encodedMember.IndexOf ('.') + 1));
					value = Deref (made);
					DeleteRef (made);
					staticFields.Add (key, value);
				}
			}
			return NewRef (value);
		}

		static string ReturnType (string encodedMember)
		{
			var close = encodedMember.LastIndexOf (')');
			return close < 0 ? encodedMember.Substring (encodedMember.IndexOf ('.') + 1) : encodedMember.Substring (close + 1);
		}

		// A new object of a JNI type descriptor ("Lpkg/Cls;"); strings, arrays and primitives have no default object.
		static IntPtr NewObjectOfType (string descriptor)
		{
			if (!descriptor.StartsWith ("L", StringComparison.Ordinal) || descriptor == "Ljava/lang/String;")
				return IntPtr.Zero;
			return NewObject (descriptor.Substring (1, descriptor.Length - 2));
		}

		// A managed value as the Java side holds it: strings and primitives as they are, peers as their object.
		internal static object ToJava (object value)
		{
			if (!(value is IJavaObject peer))
				return value;
			var local = JNIEnv.ToLocalJniHandle (peer);
			var instance = Deref (local);
			DeleteRef (local);
			return instance;
		}

		internal static object FromJava (object value, Type type)
		{
			if (value is JavaInstance instance) {
				if (type == typeof (string))
					return instance.Value as string;
				return GetPeer (NewRef (instance), JniHandleOwnership.TransferLocalRef, type);
			}
			if (value == null || type.IsInstanceOfType (value))
				return value;
			return Convert.ChangeType (value, type);
		}
	}
}
