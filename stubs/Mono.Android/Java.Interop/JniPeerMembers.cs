// Stand-in for Java.Interop's peer-member access (no Android runtime here): the bindings' JNI calls go
// to the stand-in VM (Android.Runtime/JavaVM.cs), which has no Java side for the vendor SDK.
using System;
using Android.Runtime;

namespace Java.Interop {

	public struct JniObjectReference {
		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
		public bool IsValid => Handle != IntPtr.Zero;
	}

	[System.Runtime.InteropServices.StructLayout (System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct JniArgumentValue {
		[System.Runtime.InteropServices.FieldOffset (0)] bool z;
		[System.Runtime.InteropServices.FieldOffset (0)] int i;
		[System.Runtime.InteropServices.FieldOffset (0)] long j;
		[System.Runtime.InteropServices.FieldOffset (0)] float f;
		[System.Runtime.InteropServices.FieldOffset (0)] IntPtr l;

		public JniArgumentValue (bool value) : this () { z = value; }
		public JniArgumentValue (int value) : this () { i = value; }
		public JniArgumentValue (long value) : this () { j = value; }
		public JniArgumentValue (float value) : this () { f = value; }
		public JniArgumentValue (IntPtr value) : this () { l = value; }
	}

	public interface IJavaPeerable : IDisposable {
		JniObjectReference PeerReference { get; }
		JniPeerMembers JniPeerMembers { get; }
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property)]
	public sealed class JavaTypeParametersAttribute : Attribute {
		public JavaTypeParametersAttribute (string [] typeParameters)
		{
			TypeParameters = typeParameters;
		}

		public string [] TypeParameters { get; }
	}

	public sealed class JniType {
		public JniType (string name)
		{
			Name = name;
		}

		public string Name { get; }
		public JniObjectReference PeerReference => new JniObjectReference (JavaVM.ClassRef (Name));
	}

	public class JniPeerMembers {
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			StaticFields = new JniStaticFields (this);
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniType JniPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniStaticFields StaticFields { get; }

		// The Java class a call on self goes to: the object's own class once it has one.
		static string ClassOf (JniPeerMembers members, IJavaPeerable self)
		{
			var handle = self?.PeerReference.Handle ?? IntPtr.Zero;
			return handle == IntPtr.Zero ? members.JniPeerTypeName : JavaVM.ClassOf (handle);
		}

		public sealed unsafe class JniInstanceMethods {
			readonly JniPeerMembers members;

			internal JniInstanceMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			// A managed peer's Java object, of the class its type binds.
			public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			{
				var className = declaringType == members.ManagedPeerType ? members.JniPeerTypeName : JavaVM.JavaName (declaringType);
				JavaVM.Record (className, "<init>." + constructorSignature);
				return new JniObjectReference (JavaVM.NewObject (className));
			}

			/// <summary>
			/// Empty here, unlike Java.Interop, where this runs the Java constructor with the given
			/// parameters.
			/// </summary>
			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
			}

			JniObjectReference Object (string encodedMember, IJavaPeerable self)
			{
				return new JniObjectReference (JavaVM.InvokeObject (ClassOf (members, self), encodedMember));
			}

			void Call (string encodedMember, IJavaPeerable self) => JavaVM.Invoke (ClassOf (members, self), encodedMember);

			public JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Object (encodedMember, self);
			public JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Object (encodedMember, self);
			public JniObjectReference InvokeNonvirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Object (encodedMember, self);
			public void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self);
			public void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self);
			public void InvokeNonvirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call (encodedMember, self);

			/// <summary>
			/// Arguments are ignored and the result is always false, whatever the Java method would
			/// return; the int and long calls below likewise always give 0.
			/// </summary>
			public bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				Call (encodedMember, self);
				return false;
			}

			public bool InvokeAbstractBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => InvokeVirtualBooleanMethod (encodedMember, self, parameters);

			public int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				Call (encodedMember, self);
				return 0;
			}

			public int InvokeAbstractInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => InvokeVirtualInt32Method (encodedMember, self, parameters);

			public long InvokeVirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				Call (encodedMember, self);
				return 0;
			}

			public long InvokeAbstractInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => InvokeVirtualInt64Method (encodedMember, self, parameters);
		}

		public sealed unsafe class JniStaticMethods {
			readonly JniPeerMembers members;

			internal JniStaticMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			/// <summary>
			/// Parameters are ignored here, as in every call of this stub; the static int and long
			/// calls below give 0 whatever the method would return.
			/// </summary>
			public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters)
			{
				return new JniObjectReference (JavaVM.InvokeObject (members.JniPeerTypeName, encodedMember));
			}

			public void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) => JavaVM.Invoke (members.JniPeerTypeName, encodedMember);

			public int InvokeInt32Method (string encodedMember, JniArgumentValue* parameters)
			{
				JavaVM.Invoke (members.JniPeerTypeName, encodedMember);
				return 0;
			}

			public long InvokeInt64Method (string encodedMember, JniArgumentValue* parameters)
			{
				JavaVM.Invoke (members.JniPeerTypeName, encodedMember);
				return 0;
			}
		}

		public sealed class JniStaticFields {
			readonly JniPeerMembers members;

			internal JniStaticFields (JniPeerMembers members)
			{
				this.members = members;
			}

			public JniObjectReference GetObjectValue (string encodedMember)
			{
				return new JniObjectReference (JavaVM.GetStaticObject (members.JniPeerTypeName, encodedMember));
			}

			/// <summary>
			/// Reads no field: the member goes to JavaVM.Invoke and 0 comes back, unlike
			/// Java.Interop, which returns the static field's value.
			/// </summary>
			public long GetInt64Value (string encodedMember)
			{
				JavaVM.Invoke (members.JniPeerTypeName, encodedMember);
				return 0;
			}
		}
	}

	// Java package → managed type lookups registered by the bindings' __TypeRegistrations.
	public static class TypeManager {
		static readonly System.Collections.Generic.List<(string package, Converter<string, Type> lookup)> packages =
			new System.Collections.Generic.List<(string, Converter<string, Type>)> ();

		public static void RegisterPackages (string [] packages, Converter<string, Type> [] lookups)
		{
			lock (TypeManager.packages)
				for (int i = 0; i < packages.Length; i++)
					TypeManager.packages.Add ((packages [i], lookups [i]));
		}

		// "java/Type:Managed.Type" entries; answers the managed name of javaType, or null.
		public static string LookupTypeMapping (string [] mappings, string javaType)
		{
			foreach (var mapping in mappings) {
				var colon = mapping.IndexOf (':');
				if (colon > 0 && string.CompareOrdinal (mapping, 0, javaType, 0, colon) == 0 && javaType.Length == colon)
					return mapping.Substring (colon + 1);
			}
			return null;
		}

		internal static Type Lookup (string className)
		{
			var slash = className.LastIndexOf ('/');
			var package = slash < 0 ? "" : className.Substring (0, slash);
			lock (packages)
				foreach (var (p, lookup) in packages)
					if (p == package && lookup (className) is Type type)
						return type;
			return null;
		}
	}
}
