#pragma warning disable 1591

using System;
using Java.Interop;

namespace Syravo.Configurations
{
	// Metadata.xml XPath class reference: path="/resources/class[@name='BuildConfig']"
	[global::Android.Runtime.RegisterAttribute("syravo/configurations/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/resources/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[Obsolete ("deprecated")]
		[global::Android.Runtime.RegisterAttribute("APPLICATION_ID")]
		public const string ApplicationId = (string) @"syravo.configurations";

		// Metadata.xml XPath field reference: path="/resources/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[global::Android.Runtime.RegisterAttribute("BUILD_TYPE")]
		public const string BuildType = (string) @"release";

		// Metadata.xml XPath field reference: path="/resources/class[@name='BuildConfig']/field[@name='DEBUG']"
		[global::Android.Runtime.RegisterAttribute("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/resources/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[global::Android.Runtime.RegisterAttribute("FLAVOR")]
		public const string Flavor = (string) @"";

		// Metadata.xml XPath field reference: path="/resources/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[global::Android.Runtime.RegisterAttribute("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) @"syravo.configurations";

		// Metadata.xml XPath field reference: path="/resources/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[global::Android.Runtime.RegisterAttribute("VERSION_CODE")]
		public const int VersionCode = (int) 52;

		// Metadata.xml XPath field reference: path="/resources/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[global::Android.Runtime.RegisterAttribute("VERSION_NAME")]
		public const string VersionName = (string) @"1.0.1";
		
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}
		
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}
		internal BuildConfig (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/resources/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				global::Java.Interop.JniObjectReference o;
				o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/configurations/BuildConfig", typeof (BuildConfig));
	}
}

namespace Syravo.Configurations {
	[global::Android.Runtime.RegisterAttribute("syravo/configurations/ConfigurationHelper", DoNotGenerateAcw=true)]
	public class ConfigurationHelper : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}
		protected ConfigurationHelper (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		// Metadata.xml XPath constructor reference: path="/resources/class[@name='ConfigurationHelper']/constructor[@name='ConfigurationHelper' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe ConfigurationHelper () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				global::Java.Interop.JniObjectReference o;
				o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_addSelfIfNotInList_Ljava_util_List_Lsyravo_configurations_Configuration_;
		
		static Delegate GetAddSelfIfNotInList_Ljava_util_List_Lsyravo_configurations_Configuration_Handler ()
		{
			if (cb_addSelfIfNotInList_Ljava_util_List_Lsyravo_configurations_Configuration_ == null)
				cb_addSelfIfNotInList_Ljava_util_List_Lsyravo_configurations_Configuration_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_AddSelfIfNotInList_Ljava_util_List_Lsyravo_configurations_Configuration_);
			return cb_addSelfIfNotInList_Ljava_util_List_Lsyravo_configurations_Configuration_;
		}
		
		static IntPtr n_AddSelfIfNotInList_Ljava_util_List_Lsyravo_configurations_Configuration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_configs, IntPtr native_configuration)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var configs = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (native_configs, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var configuration = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.IConfiguration> (native_configuration, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (__this.AddSelfIfNotInList (configs, configuration));
		}
		
		[global::Android.Runtime.RegisterAttribute ("addSelfIfNotInList", "(Ljava/util/List;Lsyravo/configurations/Configuration;)Ljava/util/List;", "GetAddSelfIfNotInList_Ljava_util_List_Lsyravo_configurations_Configuration_Handler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> AddSelfIfNotInList (global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> configs, global::Syravo.Configurations.IConfiguration configuration)
		{
			IntPtr native_configs = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (configs);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_configs);
				__args [1] = new JniArgumentValue ((configuration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("addSelfIfNotInList.(Ljava/util/List;Lsyravo/configurations/Configuration;)Ljava/util/List;", this, __args);
				return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (configs);
				global::System.GC.KeepAlive (configuration);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_configs);
			}
		}
		
		static Delegate cb_addToBundle_Landroid_os_Bundle_Lsyravo_configurations_Configuration_;
		
		static Delegate GetAddToBundle_Landroid_os_Bundle_Lsyravo_configurations_Configuration_Handler ()
		{
			if (cb_addToBundle_Landroid_os_Bundle_Lsyravo_configurations_Configuration_ == null)
				cb_addToBundle_Landroid_os_Bundle_Lsyravo_configurations_Configuration_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddToBundle_Landroid_os_Bundle_Lsyravo_configurations_Configuration_);
			return cb_addToBundle_Landroid_os_Bundle_Lsyravo_configurations_Configuration_;
		}
		
		static void n_AddToBundle_Landroid_os_Bundle_Lsyravo_configurations_Configuration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bundle, IntPtr native_configuration)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var bundle = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_bundle, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var configuration = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.IConfiguration> (native_configuration, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AddToBundle (bundle, configuration);
		}
		
		[global::Android.Runtime.RegisterAttribute ("addToBundle", "(Landroid/os/Bundle;Lsyravo/configurations/Configuration;)V", "GetAddToBundle_Landroid_os_Bundle_Lsyravo_configurations_Configuration_Handler")]
		public virtual unsafe void AddToBundle (global::Android.OS.Bundle bundle, global::Syravo.Configurations.IConfiguration configuration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((bundle == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bundle).Handle);
				__args [1] = new JniArgumentValue ((configuration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addToBundle.(Landroid/os/Bundle;Lsyravo/configurations/Configuration;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (bundle);
				global::System.GC.KeepAlive (configuration);
			}
		}
		
		static Delegate cb_addToIntent_Landroid_content_Intent_Lsyravo_configurations_Configuration_;
		
		static Delegate GetAddToIntent_Landroid_content_Intent_Lsyravo_configurations_Configuration_Handler ()
		{
			if (cb_addToIntent_Landroid_content_Intent_Lsyravo_configurations_Configuration_ == null)
				cb_addToIntent_Landroid_content_Intent_Lsyravo_configurations_Configuration_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddToIntent_Landroid_content_Intent_Lsyravo_configurations_Configuration_);
			return cb_addToIntent_Landroid_content_Intent_Lsyravo_configurations_Configuration_;
		}
		
		static void n_AddToIntent_Landroid_content_Intent_Lsyravo_configurations_Configuration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent, IntPtr native_configuration)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var configuration = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.IConfiguration> (native_configuration, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AddToIntent (intent, configuration);
		}
		
		[global::Android.Runtime.RegisterAttribute ("addToIntent", "(Landroid/content/Intent;Lsyravo/configurations/Configuration;)V", "GetAddToIntent_Landroid_content_Intent_Lsyravo_configurations_Configuration_Handler")]
		public virtual unsafe void AddToIntent (global::Android.Content.Intent intent, global::Syravo.Configurations.IConfiguration configuration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				__args [1] = new JniArgumentValue ((configuration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addToIntent.(Landroid/content/Intent;Lsyravo/configurations/Configuration;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (intent);
				global::System.GC.KeepAlive (configuration);
			}
		}
		
		static Delegate cb_addToMap_Ljava_util_Map_Lsyravo_configurations_Configuration_;
		
		static Delegate GetAddToMap_Ljava_util_Map_Lsyravo_configurations_Configuration_Handler ()
		{
			if (cb_addToMap_Ljava_util_Map_Lsyravo_configurations_Configuration_ == null)
				cb_addToMap_Ljava_util_Map_Lsyravo_configurations_Configuration_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddToMap_Ljava_util_Map_Lsyravo_configurations_Configuration_);
			return cb_addToMap_Ljava_util_Map_Lsyravo_configurations_Configuration_;
		}
		
		static void n_AddToMap_Ljava_util_Map_Lsyravo_configurations_Configuration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stringObjectMap, IntPtr native_configuration)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var stringObjectMap = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_stringObjectMap, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var configuration = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.IConfiguration> (native_configuration, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.AddToMap (stringObjectMap, configuration);
		}
		
		[global::Android.Runtime.RegisterAttribute ("addToMap", "(Ljava/util/Map;Lsyravo/configurations/Configuration;)V", "GetAddToMap_Ljava_util_Map_Lsyravo_configurations_Configuration_Handler")]
		public virtual unsafe void AddToMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> stringObjectMap, global::Syravo.Configurations.IConfiguration configuration)
		{
			IntPtr native_stringObjectMap = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (stringObjectMap);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_stringObjectMap);
				__args [1] = new JniArgumentValue ((configuration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) configuration).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addToMap.(Ljava/util/Map;Lsyravo/configurations/Configuration;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (stringObjectMap);
				global::System.GC.KeepAlive (configuration);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_stringObjectMap);
			}
		}
		
		static Delegate cb_extractConfigsFromMap_Ljava_util_Map_;
		
		static Delegate GetExtractConfigsFromMap_Ljava_util_Map_Handler ()
		{
			if (cb_extractConfigsFromMap_Ljava_util_Map_ == null)
				cb_extractConfigsFromMap_Ljava_util_Map_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ExtractConfigsFromMap_Ljava_util_Map_);
			return cb_extractConfigsFromMap_Ljava_util_Map_;
		}
		
		static IntPtr n_ExtractConfigsFromMap_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var data = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_data, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (__this.ExtractConfigsFromMap (data));
		}
		
		[global::Android.Runtime.RegisterAttribute ("extractConfigsFromMap", "(Ljava/util/Map;)Ljava/util/List;", "GetExtractConfigsFromMap_Ljava_util_Map_Handler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> ExtractConfigsFromMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> data)
		{
			IntPtr native_data = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("extractConfigsFromMap.(Ljava/util/Map;)Ljava/util/List;", this, __args);
				return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (data);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
			}
		}
		
		static Delegate cb_findConfigForType_Ljava_util_List_Ljava_lang_Class_;
		
		static Delegate GetFindConfigForType_Ljava_util_List_Ljava_lang_Class_Handler ()
		{
			if (cb_findConfigForType_Ljava_util_List_Ljava_lang_Class_ == null)
				cb_findConfigForType_Ljava_util_List_Ljava_lang_Class_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_FindConfigForType_Ljava_util_List_Ljava_lang_Class_);
			return cb_findConfigForType_Ljava_util_List_Ljava_lang_Class_;
		}
		
		static IntPtr n_FindConfigForType_Ljava_util_List_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_configs, IntPtr native_clazz)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var configs = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (native_configs, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var clazz = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_clazz, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.FindConfigForType (configs, clazz));
		}
		
		[global::Android.Runtime.RegisterAttribute ("findConfigForType", "(Ljava/util/List;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", "GetFindConfigForType_Ljava_util_List_Ljava_lang_Class_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends syravo.configurations.Configuration"})]
		public virtual unsafe global::Java.Lang.Object FindConfigForType (global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> configs, global::Java.Lang.Class clazz)
		{
			IntPtr native_configs = global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (configs);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_configs);
				__args [1] = new JniArgumentValue ((clazz == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("findConfigForType.(Ljava/util/List;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (configs);
				global::System.GC.KeepAlive (clazz);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_configs);
			}
		}
		
		static Delegate cb_fromBundle_Landroid_os_Bundle_Ljava_lang_Class_;
		
		static Delegate GetFromBundle_Landroid_os_Bundle_Ljava_lang_Class_Handler ()
		{
			if (cb_fromBundle_Landroid_os_Bundle_Ljava_lang_Class_ == null)
				cb_fromBundle_Landroid_os_Bundle_Ljava_lang_Class_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_FromBundle_Landroid_os_Bundle_Ljava_lang_Class_);
			return cb_fromBundle_Landroid_os_Bundle_Ljava_lang_Class_;
		}
		
		static IntPtr n_FromBundle_Landroid_os_Bundle_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bundle, IntPtr native_clazz)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var bundle = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_bundle, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var clazz = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_clazz, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.FromBundle (bundle, clazz));
		}
		
		[global::Android.Runtime.RegisterAttribute ("fromBundle", "(Landroid/os/Bundle;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", "GetFromBundle_Landroid_os_Bundle_Ljava_lang_Class_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends syravo.configurations.Configuration"})]
		public virtual unsafe global::Java.Lang.Object FromBundle (global::Android.OS.Bundle bundle, global::Java.Lang.Class clazz)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((bundle == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bundle).Handle);
				__args [1] = new JniArgumentValue ((clazz == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("fromBundle.(Landroid/os/Bundle;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (bundle);
				global::System.GC.KeepAlive (clazz);
			}
		}
		
		static Delegate cb_fromMap_Ljava_util_Map_Ljava_lang_Class_;
		
		static Delegate GetFromMap_Ljava_util_Map_Ljava_lang_Class_Handler ()
		{
			if (cb_fromMap_Ljava_util_Map_Ljava_lang_Class_ == null)
				cb_fromMap_Ljava_util_Map_Ljava_lang_Class_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_FromMap_Ljava_util_Map_Ljava_lang_Class_);
			return cb_fromMap_Ljava_util_Map_Ljava_lang_Class_;
		}
		
		static IntPtr n_FromMap_Ljava_util_Map_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stringObjectMap, IntPtr native_clazz)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var stringObjectMap = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_stringObjectMap, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var clazz = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_clazz, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.FromMap (stringObjectMap, clazz));
		}
		
		[global::Android.Runtime.RegisterAttribute ("fromMap", "(Ljava/util/Map;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", "GetFromMap_Ljava_util_Map_Ljava_lang_Class_Handler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends syravo.configurations.Configuration"})]
		public virtual unsafe global::Java.Lang.Object FromMap (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> stringObjectMap, global::Java.Lang.Class clazz)
		{
			IntPtr native_stringObjectMap = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (stringObjectMap);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_stringObjectMap);
				__args [1] = new JniArgumentValue ((clazz == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("fromMap.(Ljava/util/Map;Ljava/lang/Class;)Lsyravo/configurations/Configuration;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (stringObjectMap);
				global::System.GC.KeepAlive (clazz);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_stringObjectMap);
			}
		}
		
		// Metadata.xml XPath method reference: path="/resources/class[@name='ConfigurationHelper']/method[@name='get' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute ("get", "()Lsyravo/configurations/ConfigurationHelper;", "")]
		public static unsafe global::Syravo.Configurations.ConfigurationHelper Get ()
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Configurations.ConfigurationHelper> (_members.StaticMethods.InvokeObjectMethod ("get.()Lsyravo/configurations/ConfigurationHelper;", null).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/configurations/ConfigurationHelper", typeof (ConfigurationHelper));

	}
}
