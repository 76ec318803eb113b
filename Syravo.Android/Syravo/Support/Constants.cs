using System;
using Android.Runtime;

namespace Syravo.Support
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='Constants']"
	[global::Android.Runtime.Register ("syravo/support/Constants", DoNotGenerateAcw=true)]
	public abstract class Constants : global::Java.Lang.Object {
		// The following are fields from: syravo.support.Constants

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='ACTION_CONTACT_OPTION']"
		[Register ("ACTION_CONTACT_OPTION")]
		public const string ActionContactOption = (string) "action_contact_option";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='ACTION_DEFLECTION']"
		[Register ("ACTION_DEFLECTION")]
		public const string ActionDeflection = (string) "action_deflection";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='ACTION_REFRESH_REQUEST_CONVERSATION']"
		[Register ("ACTION_REFRESH_REQUEST_CONVERSATION")]
		public const string ActionRefreshRequestConversation = (string) "request_conversation_refresh";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='ACTION_REFRESH_REQUEST_LIST']"
		[Register ("ACTION_REFRESH_REQUEST_LIST")]
		public const string ActionRefreshRequestList = (string) "request_list_refresh";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='CUSTOM_HC_CACHING_HEADER']"
		[Register ("CUSTOM_HC_CACHING_HEADER")]
		public const string CustomHcCachingHeader = (string) "X-ZD-Cache-Control";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='HOURS_MINUTES_FORMAT']"
		[Register ("HOURS_MINUTES_FORMAT")]
		public const string HoursMinutesFormat = (string) "mm:ss";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='SDK_GUID_HEADER']"
		[Register ("SDK_GUID_HEADER")]
		public const string SdkGuidHeader = (string) "Mobile-Sdk-Identity";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='STANDARD_CACHING_HEADER']"
		[Register ("STANDARD_CACHING_HEADER")]
		public const string StandardCachingHeader = (string) "Cache-Control";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='Constants']/field[@name='USER_AGENT_VARIANT']"
		[Register ("USER_AGENT_VARIANT")]
		public const string UserAgentVariant = (string) "Support";

		/// <summary>
		/// The internal constructor blocks subclassing and instantiation from other assemblies,
		/// since the type only carries constants. Each const value is copied into consuming
		/// assemblies at compile time. If a string here drifts from its Java field, callers keep
		/// the stale text until they are rebuilt. Values must match the Java side exactly,
		/// including case, because some are header names and action strings compared by value.
		/// </summary>
		internal Constants ()
		{
		}
	}
}
