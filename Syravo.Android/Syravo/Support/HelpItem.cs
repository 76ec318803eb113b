using System;
using Android.Runtime;

namespace Syravo.Support
{

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']"
	[global::Android.Runtime.Register ("syravo/support/HelpItem", DoNotGenerateAcw=true)]
	public abstract class HelpItem : global::Java.Lang.Object {

		// The following are fields from: syravo.support.HelpItem

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']/field[@name='TYPE_ARTICLE']"
		[Register ("TYPE_ARTICLE")]
		public const int TypeArticle = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']/field[@name='TYPE_CATEGORY']"
		[Register ("TYPE_CATEGORY")]
		public const int TypeCategory = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']/field[@name='TYPE_LOADING']"
		[Register ("TYPE_LOADING")]
		public const int TypeLoading = (int) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']/field[@name='TYPE_NO_RESULTS']"
		[Register ("TYPE_NO_RESULTS")]
		public const int TypeNoResults = (int) 7;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']/field[@name='TYPE_PADDING']"
		[Register ("TYPE_PADDING")]
		public const int TypePadding = (int) 8;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']/field[@name='TYPE_SECTION']"
		[Register ("TYPE_SECTION")]
		public const int TypeSection = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.support']/class[@name='HelpItem']/field[@name='TYPE_SEE_ALL']"
		[Register ("TYPE_SEE_ALL")]
		public const int TypeSeeAll = (int) 4;

		/// <summary>
		/// The internal constructor limits this type to a holder of constants. The values must
		/// equal the Java fields and stay distinct from one another. They are not contiguous (6 is
		/// unused, and nothing lies below 1), so no code may treat them as a dense range or an
		/// array index.
		/// </summary>
		internal HelpItem ()
		{
		}
	}
}
