 namespace Syravo.Configurations {

	/// <summary>
	/// <para>deprecated </para>
	/// </summary>
	[global::System.Obsolete ("This class is obsoleted in this android platform")]
	[global::Android.Runtime.Register ("syravo/configurations/ConfigurationUtil", DoNotGenerateAcw=true)]
	public class ConfigurationUtil : global::Java.Lang.Object {
		/// <summary>
		/// JNI handle of the Java class, resolved through _members from the name
		/// "syravo/configurations/ConfigurationUtil".
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used only to wrap an existing Java instance. No public constructor is declared, so
		/// callers reach the Java methods through the static members.
		/// </summary>
		protected ConfigurationUtil (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Static and method lookups resolve against this JNI name, which must match the Register
		/// attribute on the class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/configurations/ConfigurationUtil", typeof (ConfigurationUtil));

		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		/// <returns>
		///  The encapsulated <c>IList</c> instance
		/// </returns>
		/// <param name="configs">A list of configurations to add to</param>
		/// <param name="configuration">The configurations to add</param>
		/// <remarks>
		///  Util method for adding a [Configuration] to a list of [Configuration]s
		/// </remarks>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("addSelfIfNotInList", "(Ljava/util/List;Lsyravo/configurations/Configuration;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> AddSelfIfNotInList (global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration>? configs, global::Syravo.Configurations.IConfiguration? configuration)
		{
			// The managed list is turned into a Java list local reference before the try, so the
			// finally block can always release it.
			global::System.IntPtr local_configs = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (configs);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (local_configs);
				// A null configuration is passed to Java as a null reference.
				__args [1] = new global::Java.Interop.JniArgumentValue ((configuration == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("addSelfIfNotInList.(Ljava/util/List;Lsyravo/configurations/Configuration;)Ljava/util/List;", __args);
				// The returned Java list is wrapped as an IList. Ownership of its local reference
				// moves to that wrapper.
				return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the converted list's local reference is deleted here. The handles taken
				// from configs' and configuration's wrappers are still owned by those wrappers.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_configs);
				// Keeps the managed arguments from being collected, which would release their Java
				// references, while Java may still be using them.
				global::System.GC.KeepAlive (configs);
				global::System.GC.KeepAlive (configuration);
			}
		}

		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		/// <param name="bundle">the bundle to put the config in</param>
		/// <param name="configuration">the configuration to put into the bundle</param>
		/// <remarks>
		///  Util method for adding a [Configuration] to a [Bundle]
		/// </remarks>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("addToBundle", "(Landroid/os/Bundle;Lsyravo/configurations/Configuration;)V", "")]
		public static unsafe void AddToBundle (global::Android.OS.Bundle? bundle, global::Syravo.Configurations.IConfiguration? configuration)
		{
			// Bundle and configuration are already Java objects, so their handles are passed
			// directly and there is no local reference to delete.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((bundle == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) bundle).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((configuration == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				// Static Java call, so no instance is passed; only the two arguments are sent.
				_members.StaticMethods.InvokeVoidMethod ("addToBundle.(Landroid/os/Bundle;Lsyravo/configurations/Configuration;)V", __args);
			} finally {
				global::System.GC.KeepAlive (bundle);
				global::System.GC.KeepAlive (configuration);
			}
		}

		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		/// <param name="intent">the intent to put the config in</param>
		/// <param name="configuration">the configuration to put into the intent</param>
		/// <remarks>
		///  Util method for adding a [Configuration] to a [Intent]
		/// </remarks>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("addToIntent", "(Landroid/content/Intent;Lsyravo/configurations/Configuration;)V", "")]
		public static unsafe void AddToIntent (global::Android.Content.Intent? intent, global::Syravo.Configurations.IConfiguration? configuration)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((intent == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((configuration == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				// Same pattern as AddToBundle: both handles belong to their managed wrappers,
				// which are kept alive in the finally block.
				_members.StaticMethods.InvokeVoidMethod ("addToIntent.(Landroid/content/Intent;Lsyravo/configurations/Configuration;)V", __args);
			} finally {
				global::System.GC.KeepAlive (intent);
				global::System.GC.KeepAlive (configuration);
			}
		}

		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		/// <param name="stringObjectMap">the map to put the config in</param>
		/// <param name="configuration">the configuration to put into the map</param>
		/// <remarks>
		///  Util method for adding a [Configuration] to a [Map] in the form of a [List] with the key as 'configuration' value as [List]
		/// </remarks>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("addToMap", "(Ljava/util/Map;Lsyravo/configurations/Configuration;)V", "")]
		public static unsafe void AddToMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object?>? stringObjectMap, global::Syravo.Configurations.IConfiguration? configuration)
		{
			// The dictionary becomes a Java Map local reference that is released in the finally
			// block, whether or not the Java call throws.
			global::System.IntPtr local_stringObjectMap = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (stringObjectMap);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (local_stringObjectMap);
				__args [1] = new global::Java.Interop.JniArgumentValue ((configuration == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				_members.StaticMethods.InvokeVoidMethod ("addToMap.(Ljava/util/Map;Lsyravo/configurations/Configuration;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_stringObjectMap);
				global::System.GC.KeepAlive (stringObjectMap);
				global::System.GC.KeepAlive (configuration);
			}
		}

		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		/// <returns>
		///  The encapsulated <c>IList</c> instance
		/// </returns>
		/// <param name="data">the map to set the keys in</param>
		/// <remarks>
		///  Util method gathering data from a [Map] and returning it as a [List] of [Configuration]
		/// </remarks>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("extractConfigsFromMap", "(Ljava/util/Map;)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> ExtractConfigsFromMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object?>? data)
		{
			// Converted before the try so that the local reference created here is always deleted
			// afterwards.
			global::System.IntPtr local_data = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (data);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (local_data);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("extractConfigsFromMap.(Ljava/util/Map;)Ljava/util/List;", __args);
				// A Java List comes back, wrapped as an IList of IConfiguration, and the wrapper
				// owns its local reference.
				return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_data);
				global::System.GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		/// <typeparam name="E">type of Config to find</typeparam>
		/// <returns>
		///  The configuration, or null if not found.
		/// </returns>
		/// <param name="configs">list of config to look up</param>
		/// <param name="clazz">the class of the composite configuration to find</param>
		/// <remarks>
		///  Method to extract a config out of a list
		/// </remarks>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("findConfigForType", "(Ljava/util/List;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends syravo.configurations.Configuration"})]
		public static unsafe global::Java.Lang.Object? FindConfigForType (global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration>? configs, global::Java.Lang.Class? clazz)
		{
			// The Java type parameter E is erased at the JNI level, so clazz is what tells the
			// Java side which configuration type to look for.
			global::System.IntPtr local_configs = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (configs);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (local_configs);
				__args [1] = new global::Java.Interop.JniArgumentValue ((clazz == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("findConfigForType.(Ljava/util/List;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", __args);
				// The result is returned as plain Java.Lang.Object because E is erased; callers
				// convert it to the type they asked for. The doc comment above states that a miss
				// gives null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_configs);
				global::System.GC.KeepAlive (configs);
				global::System.GC.KeepAlive (clazz);
			}
		}

		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		/// <typeparam name="E">type of Config to find</typeparam>
		/// <returns>
		///  The configuration, or default if not found.
		/// </returns>
		/// <param name="bundle">bundle of config to look up</param>
		/// <param name="clazz">the class of the composite configuration to find</param>
		/// <remarks>
		///  Method to extract a config out of a bundle
		/// </remarks>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("fromBundle", "(Landroid/os/Bundle;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends syravo.configurations.Configuration"})]
		public static unsafe global::Java.Lang.Object? FromBundle (global::Android.OS.Bundle? bundle, global::Java.Lang.Class? clazz)
		{
			// No conversion step is needed, because bundle and clazz are already Java objects
			// whose handles are passed as they are.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((bundle == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) bundle).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((clazz == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("fromBundle.(Landroid/os/Bundle;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", __args);
				// Like FindConfigForType, this returns the erased E as Java.Lang.Object, and the
				// caller must convert it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (bundle);
				global::System.GC.KeepAlive (clazz);
			}
		}

		/// <summary>
		/// <para>deprecated </para>
		/// </summary>
		/// <typeparam name="E">type of Config to find</typeparam>
		/// <returns>
		///  The configuration, or default if not found.
		/// </returns>
		/// <param name="stringObjectMap">map of config to look up</param>
		/// <param name="clazz">the class of the composite configuration to find</param>
		/// <remarks>
		///  Method to extract a config out of a map
		/// </remarks>
		[global::System.Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("fromMap", "(Ljava/util/Map;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends syravo.configurations.Configuration"})]
		public static unsafe global::Java.Lang.Object? FromMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object?>? stringObjectMap, global::Java.Lang.Class? clazz)
		{
			// The map's local reference is created before the try so that it is deleted in the
			// finally block on every path.
			global::System.IntPtr local_stringObjectMap = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (stringObjectMap);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (local_stringObjectMap);
				__args [1] = new global::Java.Interop.JniArgumentValue ((clazz == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("fromMap.(Ljava/util/Map;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes only the converted map's reference; stringObjectMap and clazz are then
				// kept alive until this point.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (local_stringObjectMap);
				global::System.GC.KeepAlive (stringObjectMap);
				global::System.GC.KeepAlive (clazz);
			}
		}

	}
}
