/*
 * Drives the form handlers on a WebApiBed project. FormBaseJsonWebApi serves a form as JSON, with
 * its template when asked. FormSaveWebApi takes the JSON the page posts back and stores edits and
 * new forms as unsubmitted transactions, new forms under negative local ids.
 * FormBaseTemplatesWebApi lists forms for a template query and leaves out forms the app has open.
 */
using System.Linq;
using LorneRo.Shared.WebApi;
using LorneRo.Tests.Data;
using Newtonsoft.Json.Linq;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.WebApi
{
    [Collection(DataLayerCollection.Name)]
    public class FormWebApiTests
    {
        [Fact]
        public void FormJsonCarriesTheFormAndItsTemplate()
        {
            using (var bed = new WebApiBed())
            {
                var handler = new FormBaseJsonWebApi(bed.Project);

                // include_template=true adds the template under "template"; form 100 and template
                // 21 come from the bed's data.
                var response = WebApiBed.Fetch(handler, "GET", "/forms/100.json?include_template=true");

                var json = JObject.Parse(response.Body);
                Assert.Equal("Diary 1", (string)json["name"]);
                Assert.Equal(21, (int)json["template_id"]);
                Assert.Equal("Notes", (string)json["template"]["sections"][0]["fields"][0]["display_name"]);

                var unknown = WebApiBed.Fetch(handler, "GET", "/forms/999.json");
                // An unknown form id is reported as ApiError.
                Assert.Equal(WebApiResponseCode.ApiError, unknown.ResponseCode);
            }
        }

        [Fact]
        public void FormSavedFromThePageIsAnUnsubmittedTransaction()
        {
            using (var bed = new WebApiBed())
            {
                // the page edits the JSON it was given and posts it back
                var form = JObject.Parse(WebApiBed.Fetch(new FormBaseJsonWebApi(bed.Project), "GET", "/forms/100.json").Body);
                form["name"] = "Diary 1, wet day";
                var handler = new FormSaveWebApi(bed.Project);

                // The body carries the whole form JSON as a string under "json".
                var response = WebApiBed.Fetch(handler, "PATCH", "/forms/100", new { json = form.ToString() });

                var answer = JObject.Parse(response.Body);
                Assert.Equal(100, (int)answer["id"]);
                // The answer echoes the form id and sets saveToUnsubmitted.
                Assert.True((bool)answer["saveToUnsubmitted"]);
                var saved = bed.Project.Forms.GetById(100);
                Assert.Equal("Diary 1, wet day", saved.Name);
                // The stored form is marked not synced, and the Submitted text of its single
                // UPDATE_FORM transaction contains the new name.
                Assert.True(saved.IsNotSynced);
                var transaction = bed.Project.GetUnsubmittedTransactions(saved.UnsubmittedTransactionIds).Single();
                Assert.Equal(VelteVik.Data.Api.TransactionType.UPDATE_FORM, transaction.TransactionType);
                Assert.Contains("Diary 1, wet day", transaction.Submitted);

                // a form the page creates from a template gets a new local id
                var created = JObject.Parse(WebApiBed.Fetch(handler, "POST", "/forms", new { json = "{\"template_id\":21,\"project_id\":7,\"name\":\"Diary 2\"}" }).Body);
                // The new form gets a negative id, and the project stores it under that id.
                Assert.True((int)created["id"] < 0);
                Assert.Equal("Diary 2", bed.Project.Forms.GetById((int)created["id"]).Name);

                // a GET is not a save
                Assert.Null(WebApiBed.Fetch(handler, "GET", "/forms/100"));
            }
        }
        [Fact]
        public void TwoNewFormsSavedInARowAreEachTheirOwn()
        {
            using (var bed = new WebApiBed())
            {
                // a new item's page posts it under the view model's id -1, the second before the first has gone up
                var handler = new FormSaveWebApi(bed.Project);
                // Both posts use the path and id -1, and each is given its own id below -1.
                var first = JObject.Parse(WebApiBed.Fetch(handler, "POST", "/forms/-1", new { json = "{\"id\":-1,\"template_id\":21,\"project_id\":7,\"name\":\"Diary 2\"}" }).Body);
                var second = JObject.Parse(WebApiBed.Fetch(handler, "POST", "/forms/-1", new { json = "{\"id\":-1,\"template_id\":21,\"project_id\":7,\"name\":\"Diary 3\"}" }).Body);

                Assert.True((int)first["id"] < -1 && (int)second["id"] < -1 && (int)first["id"] != (int)second["id"]);
                Assert.Equal("Diary 2", bed.Project.Forms.GetById((int)first["id"]).Name);
                // The second form starts at lock_version 0, and the two posts queue two NEW_FORM
                // transactions.
                Assert.Equal(0, (int)second["lock_version"]);
                Assert.Equal(2, bed.Project.UnsubmittedTransactions.Values.Count(item => item.TransactionType == VelteVik.Data.Api.TransactionType.NEW_FORM));
            }
        }

            [Fact]
        public void FormsToLinkAreThoseOfTheTemplateThatAreNotOpen()
        {
            using (var bed = new WebApiBed())
            {
                var handler = new FormBaseTemplatesWebApi(bed.Project);
                // Form 101 is added to the app's open form list, which keeps it out of the result.
                bed.App.OpenFormList.Add(bed.Project.Forms.GetById(101));

                // draft_template_id names the template whose forms are listed; only Diary 1 comes
                // back, with the template name under meta.
                var forms = JArray.Parse(WebApiBed.Fetch(handler, "GET", "/forms.json?draft_template_id=20").Body);

                Assert.Equal("Diary 1", (string)forms.Single()["name"]);
                Assert.Equal("Daily diary", (string)forms.Single()["meta"]["template_name"]);
                // An unknown template id gives NotFound, unlike the unknown form's ApiError.
                Assert.Equal(WebApiResponseCode.NotFound, WebApiBed.Fetch(handler, "GET", "/forms.json?draft_template_id=99").ResponseCode);
            }
        }
    }
}
