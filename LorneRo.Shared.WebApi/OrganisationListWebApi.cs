/*
 * Serves GET requests for organisation lists as JSON, picking the list by numeric id, by
 * URL-decoded name, or, when neither group matched, the people list from the core state container.
 * Each list found is materialized before any response is built. Id lookups choose the version 2
 * shape or the legacy shape from the list's Version, while name and people lookups always use the
 * version 2 shape. Both shapes order fields by Order and put a single "Name" text field in place
 * when the list has none. Each row's field slots follow that same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using VelteVik.Common;
using LorneRo.Shared.ViewModel;
using System.Net;

namespace LorneRo.Shared.WebApi
{
	public class OrganisationListWebApi : WebApiBase
	{
		CoreStateContainer _coreStateContainer;

		public OrganisationListWebApi (CoreStateContainer coreStateContainer)
			: base("/organisation_lists/(?:(?<id>\\d+)|(?<name>[^./]*)).json(?:\\?){0,1}(?<queryString>.+){0,1}")
		{
			_coreStateContainer = coreStateContainer;
			// The alternate pattern defines no id or name group, so both report no success and
			// HandleGet takes the people-list branch.
			AddAlternateUriRegex ("/people.json\\?as_list=true");
		}

		protected override WebApiResponse HandleGet (WebApiRequest request)
		{
			var match = GetMatchingRegex (request);
			OrganisationList organisationList = null;

			if (match.Groups ["id"].Success) {
				int id = int.Parse (match.Groups ["id"].Value);
				organisationList = _coreStateContainer.OrganisationLists.GetById (id);
				// Materialize runs before the null check and before any field or item is read; the
				// null-conditional call skips it when the id is unknown.
				organisationList?.Materialize ();

				if (organisationList == null) {
					return WebApiResponse.NotFound (new { message = string.Format ("Organisation list with id \"{0}\" not found", id) }.AsJson ());
				} else {
					// Only a list whose Version is exactly 2 gets the newer shape; any other value
					// gets the legacy shape.
					var response = new WebApiResponse {
						Body = organisationList.Version == 2 ? CreateOrganisationListResponse (organisationList).AsJson () : CreateLegacyOrganisationListResponse (organisationList).AsJson ()
					};
					return response;
				}
			} else if (match.Groups ["name"].Success) {
				// Names arrive URL-encoded, so "Site%20Crew" becomes "Site Crew" before the exact,
				// case-sensitive comparison; the first list with that name wins.
				string name = WebUtility.UrlDecode (match.Groups ["name"].Value);
				organisationList = _coreStateContainer.OrganisationLists.Values.FirstOrDefault (item => item.Name == name);
				organisationList?.Materialize ();

				if (organisationList == null) {
					return WebApiResponse.NotFound (new { message = "Organisation list \"" + name + "\" not found" }.AsJson ());
				} else {
					var response = new WebApiResponse {
						Body = CreateOrganisationListResponse (organisationList).AsJson ()
					};
					return response;
				}
			} else {
				organisationList = _coreStateContainer.GetPeopleList ();
				organisationList?.Materialize ();

				if (organisationList != null) {
					return new WebApiResponse {
						Body = CreateOrganisationListResponse (organisationList).AsJson ()
					};
				}
			}

			// Reached only when the people list is null.
			return WebApiResponse.NotFound (new { message = "Organisation list not found" }.AsJson ());
		}

		protected object CreateOrganisationListResponse (OrganisationList organisationList)
		{
			var orderedFields = organisationList.Fields.Values.ToList();
			var hasFields = orderedFields.Count > 0;
			if(!hasFields){
				// add in a default value
				orderedFields = new List<OrganisationListField>(){
					new OrganisationListField{
						DisplayName = "Name",
						ControlType = FieldBase.ControlTypes.CT_TEXT_FIELD
					}
				};
			}
			// Fields are sorted once here so that columns and every row's fields line up by
			// position.
			orderedFields = orderedFields.OrderBy(item => item.Order).ToList();
			var emptyItems = new Dictionary<string,string> ();
			// With fields, rows sort by SequenceNumber. Without fields, every sort key is 0, so
			// rows end up alphabetical by name; for example, Bravo (sequence 1) and Alpha
			// (sequence 2) come out as Alpha, Bravo.
			var items = organisationList.Items.Values
				.Where(item => {
					// no items means there's something wrong with the migration, probably because we didn't
					// truncate the index before altering the table.
					if(item.Values.Count == 0){
						emptyItems.Add(item.Id.ToString(), item.Name);
					}
					return item.Values.Count > 0;
				})
				.OrderBy(item => hasFields ? item.SequenceNumber : 0)
				.ThenBy(item => hasFields ? String.Empty : item.Name) // alphabetical as a secondary sort condition
				.Select(item => CreateItem(item, orderedFields))
				.ToList();
			// Logs once per response, not once per empty item.
			if (emptyItems.Count > 0) {
				var app = Container.Get<IApp> ();
				// Joining the dictionary writes each entry as its key-value pair text, one "[id,
				// name]" per line.
				var customData = new Dictionary<string,string>{
					{"currentServer", app.CurrentServer},
					{"listName", organisationList.Name},
					{"listId", organisationList.Id.ToString()},
					{"items", string.Join(Environment.NewLine, emptyItems)}
				};
				app.LogToAirbrake("List contains invalid (un-migrated) items", customData);

			}
			return new {
				id = organisationList.Id,
				uuid = organisationList.Uuid,
				name = organisationList.Name,
				version = organisationList.Version,
				locked = organisationList.Locked,
				title_fields = organisationList.TitleFields,
				subtitle_fields = organisationList.SubtitleFields,
				lock_version = organisationList.LockVersion,
				columns = orderedFields.Select(CreateColumnDefinition),
				rows = items
			};
		}

		protected string GetColumnTypeFromControlType(FieldBase.ControlTypes controlType){
			// Only CT_NUMBER maps to "number"; every other control type is reported as "string".
			if (controlType == FieldBase.ControlTypes.CT_NUMBER) {
				return "number";
			} else {
				return "string";
			}
		}

		protected object CreateColumnDefinition (OrganisationListField item)
		{
			// Label and name both carry DisplayName, and editable is the inverse of ReadOnly.
			return new {
				id = item.Id,
				uuid = item.Uuid,
				control_type = item.ControlType,
				label = item.DisplayName,
				name = item.DisplayName,
				mandatory = item.Mandatory,
				editable = !item.ReadOnly,
				hidden = item.Hidden,
				order = item.Order,
				restricted_values = item.ListItems
			};
		}

		protected object CreateItem (OrganisationListItem organisationListItem, List<OrganisationListField> orderedFields)
		{
			// A field id with no value yields an empty group, so that row slot becomes null. If
			// several values share a field id, only the first is kept.
			var values = organisationListItem.Values.Values.ToLookup (item => item.FieldId);
			return new {
				id = organisationListItem.Id,
				uuid = organisationListItem.Uuid,
				name = organisationListItem.Name,
				order = organisationListItem.SequenceNumber,
				fields =  orderedFields.Select (item =>
					values [item.Id].FirstOrDefault())
			};
		}

		protected object CreateLegacyOrganisationListResponse (OrganisationList organisationList)
		{
			var orderedFields = organisationList.Fields.Values.ToList();
			var hasFields = orderedFields.Count > 0;
			if (!hasFields) {
				// add in a default value
				orderedFields = new List<OrganisationListField> () {
					new OrganisationListField {
						DisplayName = "Name",
						ControlType = FieldBase.ControlTypes.CT_TEXT_FIELD
					}
				};
			}
			orderedFields = orderedFields.OrderBy (item => item.Order).ToList ();
			// Version is fixed at 1 and the title and subtitle lists are empty. Unlike the newer
			// shape, items without values are not filtered out.
			return new {
				id = organisationList.Id,
				name = organisationList.Name,
				version = 1,
				locked = organisationList.Locked,
				title_fields = new List<string>() {},
				subtitle_fields = new List<string>() {},
				entry_explanation = orderedFields.Select((field, index) => new{
					data_type = "",
					control_type = field.ControlType,
					label = field.DisplayName,
					show_as_label = index == 0,
					show_as_title = true,
					editable = false
				}),
				entries = organisationList.Items.Values
					.OrderBy(item => hasFields ? item.SequenceNumber : 0)
					.ThenBy(item => hasFields ? String.Empty : item.Name) // alphabetical as a secondary sort condition
					.Select(item => CreateLegacyItem(item, orderedFields))
					.ToList()
			};
		}

		protected object CreateLegacyItem(OrganisationListItem organisationListItem, List<OrganisationListField> orderedFields){
			var values = organisationListItem.Values.Values.ToLookup (item => item.FieldId);
			return new {
				id = organisationListItem.Id,
				name = organisationListItem.Name,
				fields = orderedFields.Select(item => {
					// When an item has no value for a field, the item's name is used instead,
					// which fills the placeholder "Name" column.
					var field = values[item.Id].FirstOrDefault();
					if(field == null){
						return new {
							label = "",
							value = organisationListItem.Name
						};
					} else {
						return new {
							label = "",
							value = field.Value
						};
					}
				})
			};
		}
	}
}
