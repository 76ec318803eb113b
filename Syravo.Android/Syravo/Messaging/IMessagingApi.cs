/*
 * Binds the Java interface syravo/messaging/MessagingApi, a set of read-only getters for bot agent
 * details, configurations, the conversation log and transfer option descriptions held by a Java
 * object. It is the argument type IEngine.Start takes, so an engine reaches these values through
 * it.
 */
using System.Collections.Generic;
using Android.Runtime;
using Java.IO;
using Syravo.Configurations;

namespace Syravo.Messaging {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']"
	[Register ("syravo/messaging/MessagingApi", "", "Syravo.Messaging.IMessagingApiInvoker")]
	public interface IMessagingApi : IJavaObject {
		/// <summary>
		/// The value comes from Java getBotAgentDetails. Its signature
		/// ()Lsyravo/messaging/AgentDetails; ties it to the AgentDetails binding class.
		/// </summary>
		AgentDetails BotAgentDetails {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']/method[@name='getBotAgentDetails' and count(parameter)=0]"
			[Register ("getBotAgentDetails", "()Lsyravo/messaging/AgentDetails;", "GetGetBotAgentDetailsHandler:Syravo.Messaging.IMessagingApiInvoker, IxleLio.Android.Chat")]
			get;
		}

		/// <summary>
		/// The java.util.List returned by getConfigurations is exposed as
		/// IList&lt;IConfiguration&gt;. Each entry may hold nested configurations through
		/// IConfiguration.Configurations.
		/// </summary>
		IList<IConfiguration> Configurations {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']/method[@name='getConfigurations' and count(parameter)=0]"
			[Register ("getConfigurations", "()Ljava/util/List;", "GetGetConfigurationsHandler:Syravo.Messaging.IMessagingApiInvoker, IxleLio.Android.Chat")]
			get;
		}

		/// <summary>
		/// Returns the IConversationLog, whose Log property holds the conversation as a string.
		/// </summary>
		IConversationLog ConversationLog {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']/method[@name='getConversationLog' and count(parameter)=0]"
			[Register ("getConversationLog", "()Lsyravo/messaging/ConversationLog;", "GetGetConversationLogHandler:Syravo.Messaging.IMessagingApiInvoker, IxleLio.Android.Chat")]
			get;
		}

		/// <summary>
		/// The Java List from getTransferOptionDescriptions is exposed as a list of
		/// EngineTransferOptionDescription. This is the same type IEngine.TransferOptionDescription
		/// returns for a single engine.
		/// </summary>
		IList<EngineTransferOptionDescription> TransferOptionDescriptions {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']/method[@name='getTransferOptionDescriptions' and count(parameter)=0]"
			[Register ("getTransferOptionDescriptions", "()Ljava/util/List;", "GetGetTransferOptionDescriptionsHandler:Syravo.Messaging.IMessagingApiInvoker, IxleLio.Android.Chat")]
			get;
		}
	}
}
