using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace LorneRo.Andriod {
	
	/// <summary>
	///  Id names for the code that goes by name: ShellView binds the navigation menu by the name of each item's id,
	///  ApeAndriodApp finds the optional "&lt;web view id name&gt;background" view.
	/// </summary>
	public partial class Resource {
		
		static Dictionary<string, int> _idsByName;
		
		/// <summary>
		/// Built once, on first use, by reflection over the literal Resource.Id constants.
		/// </summary>
		static Dictionary<string, int> IdsByName => _idsByName = _idsByName ?? typeof(Id).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(constant => constant.IsLiteral)
			.ToDictionary(constant => constant.Name, constant => (int)constant.GetRawConstantValue());
		
		/// <summary>The name of the Resource.Id constant with this value, or null.</summary>
		public static string ReverseIdLookup(int id) {
			// When several names share a value, the one returned depends on dictionary enumeration
			// order.
			return IdsByName.FirstOrDefault(entry => entry.Value == id).Key;
		}
		
		/// <summary>The value of the Resource.Id constant with this name, or 0.</summary>
		public static int NameToId(string name) {
			return name != null && IdsByName.TryGetValue(name, out var id) ? id : 0;
		}
	}
}
