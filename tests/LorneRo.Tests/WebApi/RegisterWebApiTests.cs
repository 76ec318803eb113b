/*
 * Exercises the form register handlers against a ProjectFormsViewModel over the WebApiBed project.
 * That project holds form 100 (status 1, with a raised date) and form 101 (status 0, with no
 * raised date), both from template 21. Each test first fetches /forms.json through
 * RegisterFormsWebApi, as the page loads the register, and then uses the lookup, operations or
 * filter handlers on the same view model. The operations test relies on TestApp answering a
 * confirmation with its first command. The filter test checks that a date range narrows the
 * register and is read back.
 */
using System.Linq;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using LorneRo.Tests.Data;
using Newtonsoft.Json.Linq;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.WebApi
{
    [Collection(DataLayerCollection.Name)]
    public class RegisterWebApiTests
    {
        [Fact]
        public void FilterLookupsAreTheTemplatesAndStatusesInUse()
        {
            using (var bed = new WebApiBed())
            using (var forms = new ProjectFormsViewModel(bed.App, bed.Project))
            {
                WebApiBed.Fetch(new RegisterFormsWebApi(forms), "GET", "/forms.json");
                // Both forms use template 21, so the in-use list holds it once.
                var templates = JArray.Parse(WebApiBed.Fetch(new TemplatesInUseWebApi<Form, ProjectFormViewModel>(forms), "GET", "/projects/7/templates_in_use.json?type=form").Body);
                Assert.Equal("Daily diary", (string)templates.Single()["Text"]);
                var statuses = JArray.Parse(WebApiBed.Fetch(new StatusesInUseWebApi<Form, ProjectFormViewModel, FormStatus>(forms), "GET", "/projects/7/statuses_in_use.json?type=form").Body);
                // Sorting the served values makes the check independent of the order in which the
                // handler returns the statuses.
                Assert.Equal(new[] { (int)FormStatus.Draft, (int)FormStatus.Open }, statuses.Select(status => (int)status).OrderBy(status => status));
            }
        }

        [Fact]
        public void ItemOperationsOfferTheItemsCommandsAndExecuteThem()
        {
            using (var bed = new WebApiBed())
            using (var forms = new ProjectFormsViewModel(bed.App, bed.Project))
            {
                var register = new RegisterFormsWebApi(forms);
                WebApiBed.Fetch(register, "GET", "/forms.json");
                var operations = new RegisterItemOperationsWebApi<Form, ProjectFormViewModel>(forms);

                // Each menu entry carries a name, a uri and a method, and the Delete entry sits
                // inside the items of the Actions group.
                var menu = JArray.Parse(WebApiBed.Fetch(operations, "GET", "/forms/101/available_operations").Body);

                Assert.Equal("/execute/101/Details", (string)menu.First()["uri"]);
                var delete = menu.Single(item => (string)item["name"] == "Actions")["items"].Single(item => (string)item["name"] == "Delete");
                Assert.Equal("/execute/101/Delete", (string)delete["uri"]);
                // An id that the register does not list gives an empty object rather than an error
                // response code.
                Assert.Equal("{}", WebApiBed.Fetch(operations, "GET", "/forms/999/available_operations").Body);

                // the page runs the entry; the app asks to confirm (the test app answers with the first choice, Delete)
                var execute = new RegisterItemOperationsExecuteWebApi<Form, ProjectFormViewModel>(register, forms);
                // The method and uri are taken from the menu entry itself, so the request is the
                // one the page would send for that entry.
                var deleted = JObject.Parse(WebApiBed.Fetch(execute, (string)delete["method"], (string)delete["uri"]).Body);

                Assert.Equal(101, (int)deleted["id"]);
                Assert.Equal("Confirm Delete", bed.App.Messages.Single().Title);
                // The form is still found by id afterwards, now flagged as deleted and as not
                // synced, rather than removed from the collection.
                Assert.True(bed.Project.Forms.GetById(101).IsDeleted);
                Assert.True(bed.Project.Forms.GetById(101).IsNotSynced);
            }
        }

        [Fact]
        public void DateRangeFilterSentAsTheFieldsTextNarrowsTheRegisterAndIsReadBack()
        {
            using (var bed = new WebApiBed())
            using (var forms = new ProjectFormsViewModel(bed.App, bed.Project))
            {
                var register = new RegisterFormsWebApi(forms);
                WebApiBed.Fetch(register, "GET", "/forms.json");
                var filters = new FiltersWebApi<Form, ProjectFormViewModel, FormStatus>(forms);

                // Form 100 is the only form with a raised date, and that date lies in this range,
                // so form 101 drops out of the register.
                WebApiBed.Fetch(filters, "PUT", "/projects/7/form_filters/5", new { form_filter = new { date_raised_from = "2026-12-09", date_raised_to = "2026-12-10" } });

                Assert.Equal(100, (int)JArray.Parse(WebApiBed.Fetch(register, "GET", "/forms.json").Body).Single()["id"]);
                Assert.Equal("2026-12-09", (string)JObject.Parse(WebApiBed.Fetch(filters, "GET", "/projects/7/form_filters/5").Body)["date_raised_from"]);

                // a range with no end date keeps its start
                WebApiBed.Fetch(filters, "PUT", "/projects/7/form_filters/5", new { form_filter = new { date_raised_from = "2026-12-10" } });
                // Sending only the start of the range still stores it, as the read-back shows.
                Assert.Equal("2026-12-10", (string)JObject.Parse(WebApiBed.Fetch(filters, "GET", "/projects/7/form_filters/5").Body)["date_raised_from"]);
            }
        }
    }
}
