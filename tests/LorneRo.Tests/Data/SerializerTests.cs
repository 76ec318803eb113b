/*
 * Round-trips server JSON through each generated serializer. RoundTrip deserializes the server
 * text and serializes the model again. AssertWrittenBack then walks both trees recursively, so
 * every server property, array element and scalar must reappear with the same value. Strings
 * holding JSON are parsed and compared as trees, and dates are compared as instants because the
 * app writes its own date format. The facts then check that typed model properties picked up the
 * values.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.Data
{
    /// <summary>
    /// The generated serializers of the models read the server's JSON into the model classes and write every value back.
    /// </summary>
    public class SerializerTests
    {
        /// <summary>Every property of the server's JSON is written back with the same value (the serializer may add its own).</summary>
        private static void AssertWrittenBack(JToken server, JToken written, string path = "")
        {
            // Only the server's properties are checked, so extra properties the serializer writes
            // are allowed; a missing one fails with its dotted path.
            if (server is JObject serverObject)
            {
                foreach (var property in serverObject.Properties())
                {
                    var writtenValue = (written as JObject)?[property.Name];
                    Assert.True(writtenValue != null, $"{path}.{property.Name} was not written back");
                    AssertWrittenBack(property.Value, writtenValue, path + "." + property.Name);
                }
            }
            else if (server is JArray serverArray)
            {
                // Arrays must keep their length and order, since elements are matched by index.
                var writtenArray = Assert.IsType<JArray>(written);
                Assert.Equal(serverArray.Count, writtenArray.Count);
                for (var i = 0; i < serverArray.Count; i++)
                {
                    AssertWrittenBack(serverArray[i], writtenArray[i], $"{path}[{i}]");
                }
            }
            else if (server.Type == JTokenType.String && (server.ToString().StartsWith("{") || server.ToString().StartsWith("[")))
            {
                // JSON held in a string (items_as_json, filter_details)
                AssertWrittenBack(Parse(server.ToString()), Parse(written.ToString()), path);
            }
            else if (server.Type == JTokenType.Date)
            {
                // dates are written in the app's own format ("yyyy-MM-dd HH:mm:ss zzz"): the same instant
                Assert.Equal(server.Value<System.DateTimeOffset>(), System.DateTimeOffset.Parse(written.ToString(), System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                // DeepEquals also compares token type, so an integer written back as a float, or a
                // number written back as a string, fails here.
                Assert.True(JToken.DeepEquals(server, written), $"{path}: server {server}, written {written}");
            }
        }

        private static JToken Parse(string json)
        {
            // Parsing dates as DateTimeOffset keeps their offsets, so the date branch compares the
            // same instant on both sides.
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.DateTimeOffset })
            {
                return JToken.ReadFrom(reader);
            }
        }

        /// <summary>
        /// Returns the model so each fact can assert on typed properties once the write-back check
        /// has passed.
        /// </summary>
        private static T RoundTrip<T>(BaseJsonSerializer<T> serializer, string serverJson) where T : new()
        {
            var model = serializer.Deserialize(serverJson);
            AssertWrittenBack(Parse(serverJson), Parse(serializer.Serialize(model)));
            return model;
        }

        [Fact]
        public void TemplateWithSectionsFieldsTableAndReportingFields()
        {
            const string json = @"{""id"":21,""lock_version"":3,""name"":""Daily diary"",""type"":""PublishedTemplate"",""template_type"":1,
 ""version"":""1.2"",""published_version"":2,""draft_template_id"":20,""active"":true,""lock_by_approval"":true,""prevent_duplication"":false,
 ""disable_form_image_associations"":true,""capabilities"":[""pdf"",""email""],""cell_dependencies"":{""A1"":[""B1"",""B2""]},
 ""created_at"":""2024-03-01T10:00:00+00:00"",""updated_at"":""2024-03-02T11:30:00+00:00"",
 ""template_file"":{""id"":3,""name"":""diary.pdf"",""content_type"":""application/pdf"",""type"":""pdf"",""user_id"":5},
 ""template_reporting_fields"":[{""id"":8,""name"":""Weather"",""status"":1,""type"":""text"",""uuid"":""0b3e1f0c-8d1e-4f43-9c4a-5d8a2e1b7c08""}],
 ""sections"":[{""id"":30,""name"":""Weather"",""order"":1,""section_type"":1,""collapsed"":true,""uuid"":""6f1c0a52-3f7e-4c7e-9a40-1f1f4a3e0b10"",
   ""gate_condition_field_uuid"":""g-1"",""gate_locked_reason"":""Sign first"",
   ""fields"":[{""id"":40,""display_name"":""Notes"",""order"":1,""field_type"":2,""control_type"":1,""mandatory"":true,""hidden"":false,""read_only"":false,
     ""details"":""multi"",""answers"":[""Sunny"",""Rain""],""approver_type_id"":4,""custom_filter_label_id"":6,""uuid"":""2a9d4c61-0e5b-4f1a-8c3d-7b6e5f4a3b40"",
     ""action_prefills"":{""action_type"":""Defect"",""description"":""Fix it"",""action_required"":""Repair""},
     ""table"":{""id"":50,""field_id"":40,""number_of_rows"":3,""row_labels"":""r1,r2,r3"",
       ""columns"":[{""id"":60,""display_name"":""Qty"",""order"":1,""field_type"":3,""control_type"":0,""calculate_total"":true,""uuid"":""9c8b7a65-4d3e-4f2a-b1c0-d9e8f7a6b560""}]}}]}]}";

            var template = RoundTrip(TemplateJsonSerializer.Instance, json);

            var field = template.Sections.GetById(30).Fields.GetById(40);
            // section_type 1 reads as ST_APPROVAL.
            Assert.Equal(TemplateSection.SectionTypes.ST_APPROVAL, template.Sections.GetById(30).SectionType);
            Assert.Equal("Fix it", field.ActionPrefills.Description);
            Assert.True(field.Table.Columns.GetById(60).CalculateTotal);
            // GetAllFieldsAndColumns yields the section's field and its table's column together:
            // ids 40 and 60.
            Assert.Equal(new[] { 40, 60 }, template.GetAllFieldsAndColumns().Select(item => item.Id).OrderBy(id => id));
        }

        [Fact]
        public void PunchListWithItemsFiltersAndFilterDetails()
        {
            const string json = @"{""id"":12,""lock_version"":1,""name"":""Level 3 defects"",""project_id"":7,""status"":1,""report_id"":44,""owner_id"":5,
 ""created_by_user_id"":5,""owned_by_user_id"":6,""change_log_description"":""created"",
 ""client_created_at"":""2024-03-01T10:00:00+00:00"",""client_updated_at"":""2024-03-01T10:05:00+00:00"",
 ""filters"":{""company_ids"":[2,3],""statuses"":[0],""types"":[""Defect""],""search_text"":""leak"",""date_raised_from"":""2024-01-01""},
 ""filter_details"":""{\""companies\"":[\""Acme\""],\""search_text\"":\""leak\""}"",
 ""items_as_json"":""[{\""id\"":1,\""name\"":\""Leak in bathroom\"",\""status\"":0,\""company\"":\""Acme\"",\""sequence_number\"":7}]""}";

            // filter_details and items_as_json arrive as strings of JSON, yet come out as typed
            // FilterDetails and Items.
            var punchList = RoundTrip(PunchListJsonSerializer.Instance, json);

            Assert.Equal("Leak in bathroom", punchList.Items.Single().Name);
            Assert.Equal(new[] { 2, 3 }, punchList.Filters.CompanyIds);
            Assert.Equal("leak", punchList.FilterDetails.SearchText);
        }

        [Fact]
        public void ProjectMemberAndStandardProjectList()
        {
            var member = RoundTrip(ProjectMemberJsonSerializer.Instance,
                @"{""id"":70,""lock_version"":2,""project_id"":7,""user_id"":5,""permission_level"":3,""can_approve"":true,""approver_type_ids"":[4,9]}");
            // permission_level 3 maps to CommunicateRecordsExternally.
            Assert.Equal(PermissionLevel.CommunicateRecordsExternally, member.PermissionLevel);

            var list = RoundTrip(StandardProjectListJsonSerializer.Instance,
                @"{""id"":15,""lock_version"":0,""name"":""Trades"",""managed"":true}");
            Assert.True(list.Managed);
        }

        [Fact]
        public void TransactionWithTheLocationItWasMadeAt()
        {
            var transaction = RoundTrip(VelteVik.Data.Api.TransactionJsonSerializer.Instance,
                @"{""id"":26,""transaction_type"":47,""project_id"":10,""location"":{""lat"":-33.8568,""long"":151.2153,""accuracy"":8.0,""timestamp"":""2026-12-11T00:13:33+00:00""}}");
            // The location's long key is read into the Long property.
            Assert.Equal(151.2153, transaction.TransactionLocation.Long);
        }

        [Fact]
        public void ObjectAndArrayValuesTheAppDoesNotReadArePassedOver()
        {
            // Only Deserialize runs here, with no write-back check: layout and the nested meta and
            // tags objects are read past, while field_id and each association's uuid still come
            // through.
            var field = FormSectionFieldRowFieldJsonSerializer.Instance.Deserialize(
                @"{""layout"":{""field_id"":9},""field_id"":5,""inline_image_associations"":[{""id"":1,""meta"":{""id"":9,""uuid"":""x""},""tags"":[{""uuid"":""y""}],""uuid"":""u1""},{""id"":2,""uuid"":""u2""}]}");

            Assert.Equal(5, field.FieldId);
            // Sorting by id makes the check independent of the order of Values.
            Assert.Equal(new[] { "u1", "u2" }, field.InlineImageAssociations.Values.OrderBy(item => item.Id).Select(item => item.Uuid));
        }
    }
}
