/*
 * Work breakdown item whose dotted Number (such as "1.2") pairs with a sortable Order, built by
 * zero-padding each segment to five characters and joining with '|'. Hierarchy tests compare Order
 * strings, ApplyProject prefixes both with the project's job number, and
 * InterpolateMissingHierarchy fills in absent ancestors so every item's chain of parents exists.
 */
using System;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Common;
using System.Linq;
using System.Collections.Generic;
using VelteVik.Data.Extensions;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
	public class WorkBreakdownStructureItem : EntityRoot
	{
		/// <summary>
		/// Returns every prefix of each item's Number, in first-seen order, as an existing item
		/// from allItems matched by Order or as a new placeholder with ids -1, -2 and so on; it
		/// also fills unset NumberWithoutProject and OrderWithoutProject on items. Example: "1.2"
		/// yields orders "00001" and "00001|00002".
		/// </summary>
		public static List<WorkBreakdownStructureItem> InterpolateMissingHierarchy(
			List<WorkBreakdownStructureItem> items,
		    List<WorkBreakdownStructureItem> allItems = null)
		{
			allItems = allItems ?? items;

			var orderedAllItems = allItems.ToLookup(item => item.Order);

			items.ForEach(w =>
			{
				w.OrderWithoutProject = w.OrderWithoutProject ?? w.Order;
				w.NumberWithoutProject = w.NumberWithoutProject ?? w.Number;
			});
				

			var itemOrders =
				items.Select(item => item.Number.Split('.'))
				.SelectMany(item =>
					Enumerable.Range(1, item.Length).Select(item2 => item.Take(item2)).Select(
						item2 => new { order = GetOrderFromNumbers(item2), number = string.Join(".", item2) }))
				.Distinct();

			var interpolatedItemId = -1;
			return itemOrders.Select(item =>
				{
					var found = orderedAllItems[item.order].FirstOrDefault();
					if (found == null)
					{
						found = new WorkBreakdownStructureItem()
						{
							Id = interpolatedItemId--,
							Order = item.order,
							Number = item.number,
							Name = item.number,
						};
					}
					return found;
				}).ToList();
		}

		public static string GetOrderFromItemNumber(string wbsNumber)
		{
			return GetOrderFromNumbers(wbsNumber.Split('.').Select(n => n.Trim()));
		}

		public static string GetOrderFromNumbers(IEnumerable<string> numbers)
		{
			// Segments of five or more characters are kept as they are: "1","23" gives
			// "00001|00023".
			return string.Join("|", numbers.Select(item => item.Length >= 5 ? item : new string('0', 5 - item.Length) + item));
		}

		public static bool IsUnderHierarchy(WorkBreakdownStructureItem hierarchyItem, WorkBreakdownStructureItem checkItem)
		{
			// A plain string prefix test, so an item counts as under itself.
			return checkItem.Order.StartsWith(hierarchyItem.Order);
		}

		public static bool IsDirectlyUnderHierarchy(WorkBreakdownStructureItem hierarchyItem, WorkBreakdownStructureItem checkItem)
		{
			// Requires exactly one more segment: for "00001", "00001|00002" passes (last '|' at 5)
			// but "00001|00002|00003" fails.
			return IsUnderHierarchy(hierarchyItem, checkItem) && checkItem.Order.LastIndexOf('|') == hierarchyItem.Order.Length;
		}

		/// <summary>
		/// Sets the numbers and orders to work within the full project path
		/// (rather than salesforce's per-project number/order)
		/// </summary>
		public void ApplyProject(Project p)
		{
			// Calling this twice prefixes the job number again and overwrites the saved originals.
			@ProjectId = p.Id;
			NumberWithoutProject = Number;
			OrderWithoutProject = Order;
			Number = p.JobNumber + "." + Number;
			Order = p.JobNumber + "|" + Order;
		}

		[JsonProperty("project_id")]
		public Int32 ProjectId { get; set; }
		[JsonProperty("number")]
		public String Number { get; set; }
		[JsonIgnore]
		public String NumberWithoutProject { get; set; }
		[JsonIgnore]
		public String OrderWithoutProject { get; set; }
		[JsonProperty("name")]
		public String Name { get; set; }
		[JsonProperty("order")]
		public String Order { get; set; }
		[JsonIgnore]
		public string Display
		{
			get
			{
				return Number + " " + Name;
			}
		}
		[JsonIgnore]
		public bool IsProjectRoot { get; set; }

		public override EntityRootTypeCode GetTypeCode ()
		{
			return EntityRootTypeCode.WorkBreakdownStructureItem;
		}
		public WorkBreakdownStructureItem Clone() {
			// Shallow field-by-field copy.
			return MemberwiseClone() as WorkBreakdownStructureItem;
		}
	}
}
