/*
 * Binds a Java interface for an item with an id, a name, a parent id and a view type, each a
 * read-only property backed by a Java getter.
 */
using Android.Runtime;
using Java.Interop;

namespace Syravo.Support
{
	/// <summary>
	/// Interface: HelpItem
	/// </summary>
	[Register("syravo/support/HelpItem", "", "Syravo.Support.IHelpItemInvoker")]
	public interface IHelpItem : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable, global::System.IDisposable
	{
		/// <summary>
		/// Method: getId
		/// </summary>
		global::Java.Lang.Long Id {
			// Id is a boxed java.lang.Long, so unlike ViewType it can hold null.
			[Register("getId", "()Ljava/lang/Long;", "GetGetIdHandler:Syravo.Support.IHelpItemInvoker, IxleLio.Android.Support")]
			get;
		}

		/// <summary>
		/// Method: getName
		/// </summary>
		string Name {
			// The Java String result arrives as a C# string.
			[Register("getName", "()Ljava/lang/String;", "GetGetNameHandler:Syravo.Support.IHelpItemInvoker, IxleLio.Android.Support")]
			get;
		}

		/// <summary>
		/// Method: getParentId
		/// </summary>
		global::Java.Lang.Long ParentId {
			// ParentId is also a boxed Long, so it too may be null.
			[Register("getParentId", "()Ljava/lang/Long;", "GetGetParentIdHandler:Syravo.Support.IHelpItemInvoker, IxleLio.Android.Support")]
			get;
		}

		/// <summary>
		/// Method: getViewType
		/// </summary>
		int ViewType {
			// ViewType is a primitive int, signature ()I, so it always has a value.
			[Register("getViewType", "()I", "GetGetViewTypeHandler:Syravo.Support.IHelpItemInvoker, IxleLio.Android.Support")]
			get;
		}

	}
}
