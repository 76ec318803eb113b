using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']"
	[Register ("syravo/chat/Providers", "", "Syravo.Chat.IProvidersInvoker")]
	public interface IProviders : IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']/method[@name='accountProvider' and count(parameter)=0]"
		[Register ("accountProvider", "()Lsyravo/chat/AccountProvider;", "GetAccountProviderHandler:Syravo.Chat.IProvidersInvoker, IxleLio.Android.Chat")]
		IAccountProvider AccountProvider ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']/method[@name='chatProvider' and count(parameter)=0]"
		[Register ("chatProvider", "()Lsyravo/chat/ChatProvider;", "GetChatProviderHandler:Syravo.Chat.IProvidersInvoker, IxleLio.Android.Chat")]
		IChatProvider ChatProvider ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']/method[@name='connectionProvider' and count(parameter)=0]"
		[Register ("connectionProvider", "()Lsyravo/chat/ConnectionProvider;", "GetConnectionProviderHandler:Syravo.Chat.IProvidersInvoker, IxleLio.Android.Chat")]
		IConnectionProvider ConnectionProvider ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']/method[@name='profileProvider' and count(parameter)=0]"
		[Register ("profileProvider", "()Lsyravo/chat/ProfileProvider;", "GetProfileProviderHandler:Syravo.Chat.IProvidersInvoker, IxleLio.Android.Chat")]
		IProfileProvider ProfileProvider ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']/method[@name='pushNotificationsProvider' and count(parameter)=0]"
		[Register ("pushNotificationsProvider", "()Lsyravo/chat/PushNotificationsProvider;", "GetPushNotificationsProviderHandler:Syravo.Chat.IProvidersInvoker, IxleLio.Android.Chat")]
		IPushNotificationsProvider PushNotificationsProvider ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']/method[@name='settingsProvider' and count(parameter)=0]"
		[Register ("settingsProvider", "()Lsyravo/chat/SettingsProvider;", "GetSettingsProviderHandler:Syravo.Chat.IProvidersInvoker, IxleLio.Android.Chat")]
		ISettingsProvider SettingsProvider ();
	}
}
