/*
 * Writes organisation list item changes into submitted transaction JSON. For lists at Version 2 or
 * above, a create, delete or update becomes an object keyed "create", "delete" or "update" that
 * holds the item's uuid and its field values in field Order. Lists below Version 2 use
 * ListItemsSubmittedTransactionConverterBase, and WriteListItem then writes bare values. Each list
 * field must have a value with the matching key in the item, or the dictionary lookup throws
 * KeyNotFoundException.
 */
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
using VelteVik.Data.BackendCommunication.Submission;
using System;
using System.Linq;

namespace VelteVik.Data.Storage.Model
{
    public class OrganisationListItemsSubmittedTransactionConverter : ListItemsSubmittedTransactionConverterBase
    {
        public override void WriteCreateJson(JsonTextWriter jsonWriter, Entity parent, Entity @new)
        {
            // The parent must be an OrganisationList; the as-cast yields null otherwise, and
            // reading Version then throws.
            var list = parent as OrganisationList;
            if (list.Version >= 2)
            {
                // Output shape: {"create": {"uuid": item, "values": [{"uuid": field, "value":
                // text}, ...]}}.
                jsonWriter.WriteStartObject();
                jsonWriter.WritePropertyName("create");
                this.WriteListItem(jsonWriter, parent, @new);
                jsonWriter.WriteEndObject();
            }
            else
            {
                base.WriteCreateJson(jsonWriter, parent, @new);
            }
        }

        public override void WriteDeleteJson(JsonTextWriter jsonWriter, Entity parent, Entity old)
        {
            var list = parent as OrganisationList;
            if (list.Version >= 2)
            {
                jsonWriter.WriteStartObject();
                jsonWriter.WritePropertyName("delete");
                this.WriteListItem(jsonWriter, parent, old);
                jsonWriter.WriteEndObject();
            }
            else
            {
                base.WriteDeleteJson(jsonWriter, parent, old);
            }
        }

        public override void WriteUpdateJson(JsonTextWriter jsonWriter, Entity parent, Entity old, Entity @new)
        {
            var list = parent as OrganisationList;
            var oldItem = old as OrganisationListItem;

            if (list.Version >= 2)
            {
                jsonWriter.WriteStartObject();
                jsonWriter.WritePropertyName("update");

                jsonWriter.WriteStartObject();

                jsonWriter.WritePropertyName("uuid");
                // The item is identified by its old Uuid, so the server can locate the existing
                // entry.
                jsonWriter.WriteValue(oldItem.Uuid);

                jsonWriter.WritePropertyName("changes");
                jsonWriter.WriteStartArray();

                // Keying both sides by Uuid pairs each field's old and new value whatever order
                // the containers hold them in; a Uuid repeated within one item makes ToDictionary
                // throw.
                var oldDictionary = oldItem
                    .Values
                    .Values
                    .ToDictionary(item => item.Uuid, item => item);
                var newDictionary = (@new as OrganisationListItem)
                    .Values
                    .Values.ToDictionary(item => item.Uuid, item => item);

                var orderedFields = list.Fields.Values.OrderBy(item => item.Order).ToList();

                // Every field is written whether or not it changed. In a two-field list where only
                // the second value went from "A" to "B", the first entry still appears, with equal
                // from and to.
                foreach (var field in orderedFields)
                {
                    var old1 = oldDictionary[field.Uuid];
                    var new1 = newDictionary[field.Uuid];

                    jsonWriter.WriteStartObject();

                    jsonWriter.WritePropertyName("uuid");
                    jsonWriter.WriteValue(old1.Uuid);

                    jsonWriter.WritePropertyName("from");
                    jsonWriter.WriteValue(old1.Value);

                    jsonWriter.WritePropertyName("to");
                    jsonWriter.WriteValue(new1.Value);

                    jsonWriter.WriteEndObject();
                }

                jsonWriter.WriteEndArray();

                jsonWriter.WriteEndObject();

                jsonWriter.WriteEndObject();
            }
            else
            {
                base.WriteUpdateJson(jsonWriter, parent, old, @new);
            }
        }

        protected override void WriteListItem(JsonTextWriter jsonWriter, Entity parent, Entity entity)
        {
            var list = parent as OrganisationList;
            var item = entity as OrganisationListItem;

            // Sorting by Order puts values in the same sequence for every item, whatever order the
            // Fields container holds them in.
            var orderedFields = list.Fields.Values.OrderBy(field => field.Order).ToList();

            if (list.Version >= 2)
            {
                jsonWriter.WriteStartObject();

                jsonWriter.WritePropertyName("uuid");
                jsonWriter.WriteValue(item.Uuid);

                jsonWriter.WritePropertyName("values");
                jsonWriter.WriteStartArray();

                // Values are matched to fields by Uuid here, but by FieldId against field Id in
                // the older branch below.
                var valuesDict = item.Values.Values.ToDictionary(v => v.Uuid, v => v);

                foreach (var field in orderedFields)
                {
                    var value = valuesDict[field.Uuid];

                    jsonWriter.WriteStartObject();

                    jsonWriter.WritePropertyName("uuid");
                    jsonWriter.WriteValue(value.Uuid);

                    jsonWriter.WritePropertyName("value");
                    jsonWriter.WriteValue(value.Value);

                    jsonWriter.WriteEndObject();
                }

                jsonWriter.WriteEndArray();

                jsonWriter.WriteEndObject();
            }
            else
            {
                // Below Version 2 no wrapping object is written: fields ordered with values "X"
                // and "Y" emit "X" then "Y". A list with no fields emits just the item Name.
                if (orderedFields.Count > 0)
                {
                    var valuesDict = item.Values.Values.ToDictionary(v => v.FieldId, v => v);

                    foreach (var field in orderedFields)
                    {
                        var value = valuesDict[field.Id];
                        jsonWriter.WriteValue(value.Value);
                    }
                }
                else
                {
                    jsonWriter.WriteValue(item.Name);
                }
            }
        }
    }
}
