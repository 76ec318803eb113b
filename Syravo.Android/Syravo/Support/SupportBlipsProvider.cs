using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	/// <summary>
	/// Interface: SupportBlipsProvider
	/// </summary>
	[Register("syravo/support/SupportBlipsProvider", "", "Syravo.Support.ISupportBlipsProviderInvoker")]
	public interface ISupportBlipsProvider : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: articleView
		/// </summary>
		[Register("articleView", "(Lsyravo/support/Article;)V", "GetArticleView_Lsyravo_support_Article_Handler:Syravo.Support.ISupportBlipsProviderInvoker, IxleLio.Android.Support")]
		void ArticleView(global::Syravo.Support.Article p0);
		/// <summary>
		/// Method: articleVote
		/// </summary>
		[Register("articleVote", "(Ljava/lang/Long;I)V", "GetArticleVote_Ljava_lang_Long_IHandler:Syravo.Support.ISupportBlipsProviderInvoker, IxleLio.Android.Support")]
		void ArticleVote(global::Java.Lang.Long p0, int p1);
		/// <summary>
		/// Method: helpCenterSearch
		/// </summary>
		[Register("helpCenterSearch", "(Ljava/lang/String;)V", "GetHelpCenterSearch_Ljava_lang_String_Handler:Syravo.Support.ISupportBlipsProviderInvoker, IxleLio.Android.Support")]
		void HelpCenterSearch(string p0);
		/// <summary>
		/// Method: requestCreated
		/// </summary>
		[Register("requestCreated", "(Ljava/lang/String;)V", "GetRequestCreated_Ljava_lang_String_Handler:Syravo.Support.ISupportBlipsProviderInvoker, IxleLio.Android.Support")]
		void RequestCreated(string p0);
		/// <summary>
		/// Method: requestListViewed
		/// </summary>
		[Register("requestListViewed", "()V", "GetRequestListViewedHandler:Syravo.Support.ISupportBlipsProviderInvoker, IxleLio.Android.Support")]
		void RequestListViewed();
		/// <summary>
		/// Method: requestUpdated
		/// </summary>
		[Register("requestUpdated", "(Ljava/lang/String;)V", "GetRequestUpdated_Ljava_lang_String_Handler:Syravo.Support.ISupportBlipsProviderInvoker, IxleLio.Android.Support")]
		void RequestUpdated(string p0);
		/// <summary>
		/// Method: requestViewed
		/// </summary>
		[Register("requestViewed", "(Ljava/lang/String;)V", "GetRequestViewed_Ljava_lang_String_Handler:Syravo.Support.ISupportBlipsProviderInvoker, IxleLio.Android.Support")]
		void RequestViewed(string p0);
		/// <summary>
		/// Method: supportSdkInit
		/// </summary>
		[Register("supportSdkInit", "()V", "GetSupportSdkInitHandler:Syravo.Support.ISupportBlipsProviderInvoker, IxleLio.Android.Support")]
		void SupportSdkInit();
	}
}
