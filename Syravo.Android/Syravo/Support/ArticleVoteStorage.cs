using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	/// <summary>
	/// Interface: ArticleVoteStorage
	/// </summary>
	[Register("syravo/support/ArticleVoteStorage", "", "Syravo.Support.IArticleVoteStorageInvoker")]
	public interface IArticleVoteStorage : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: getStoredArticleVote
		/// </summary>
		[Register("getStoredArticleVote", "(Ljava/lang/Long;)Lsyravo/support/ArticleVote;", "GetGetStoredArticleVote_Ljava_lang_Long_Handler:Syravo.Support.IArticleVoteStorageInvoker, IxleLio.Android.Support")]
		global::Syravo.Support.ArticleVote GetStoredArticleVote(global::Java.Lang.Long p0);
		/// <summary>
		/// Method: removeStoredArticleVote
		/// </summary>
		[Register("removeStoredArticleVote", "(Ljava/lang/Long;)V", "GetRemoveStoredArticleVote_Ljava_lang_Long_Handler:Syravo.Support.IArticleVoteStorageInvoker, IxleLio.Android.Support")]
		void RemoveStoredArticleVote(global::Java.Lang.Long p0);
		/// <summary>
		/// Method: storeArticleVote
		/// </summary>
		[Register("storeArticleVote", "(Ljava/lang/Long;Lsyravo/support/ArticleVote;)V", "GetStoreArticleVote_Ljava_lang_Long_Lsyravo_support_ArticleVote_Handler:Syravo.Support.IArticleVoteStorageInvoker, IxleLio.Android.Support")]
		void StoreArticleVote(global::Java.Lang.Long p0, global::Syravo.Support.ArticleVote p1);
	}
}
