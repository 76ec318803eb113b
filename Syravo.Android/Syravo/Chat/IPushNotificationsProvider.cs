using Android.Runtime;
using Java.Lang;
using System.Collections.Generic;
using System;

namespace Syravo.Chat {

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='PushNotificationsProvider']"
	[Register ("syravo/chat/PushNotificationsProvider", "", "Syravo.Chat.IPushNotificationsProviderInvoker")]
	public interface IPushNotificationsProvider : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='PushNotificationsProvider']/method[@name='processPushNotification' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[Register ("processPushNotification", "(Ljava/util/Map;)Lsyravo/chat/PushData;", "GetProcessPushNotification_Ljava_util_Map_Handler:Syravo.Chat.IPushNotificationsProviderInvoker, IxleLio.Android.Chat")]
		PushData ProcessPushNotification (IDictionary<string, string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='PushNotificationsProvider']/method[@name='registerPushToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("registerPushToken", "(Ljava/lang/String;)V", "GetRegisterPushToken_Ljava_lang_String_Handler:Syravo.Chat.IPushNotificationsProviderInvoker, IxleLio.Android.Chat")]
		void RegisterPushToken (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='PushNotificationsProvider']/method[@name='unregisterPushToken' and count(parameter)=0]"
		[Register ("unregisterPushToken", "()V", "GetUnregisterPushTokenHandler:Syravo.Chat.IPushNotificationsProviderInvoker, IxleLio.Android.Chat")]
		void UnregisterPushToken ();
	}
}
