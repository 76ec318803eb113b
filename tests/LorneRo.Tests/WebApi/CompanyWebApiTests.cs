/*
 * Drives CompanyUpdateWebApi and CompaniesWebApi through WebApiBed.Fetch. A company posted from
 * the page is stored with its name trimmed, gets one NEW_COMPANY unsubmitted transaction and
 * appears in the company list. A blank name is refused, and so is a name matching another company
 * regardless of case.
 */
using System.Linq;
using LorneRo.Shared.WebApi;
using LorneRo.Tests.Data;
using Newtonsoft.Json.Linq;
using VelteVik.Data.Api;
using Xunit;

namespace LorneRo.Tests.WebApi
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel with each other.
    /// </summary>
    [Collection(DataLayerCollection.Name)]
    public class CompanyWebApiTests
    {
        [Fact]
        public void CompanyAddedFromThePageIsListedAndAwaitsSubmission()
        {
            using (var bed = new WebApiBed())
            {
                var core = bed.Project.CoreStateContainer;
                var update = new CompanyUpdateWebApi(core);

                // The name is posted with spaces around it, which the stored company no longer
                // has.
                var added = JObject.Parse(WebApiBed.Fetch(update, "POST", "/companies", new { company = new { name = " Harbour Glazing " } }).Body);

                var company = core.Companies.GetById((int)added["company_id"]);
                Assert.Equal("Harbour Glazing", company.Name);
                Assert.Equal(TransactionType.NEW_COMPANY, core.GetUnsubmittedTransactions(company.UnsubmittedTransactionIds).Single().TransactionType);
                var listed = JArray.Parse(WebApiBed.Fetch(new CompaniesWebApi(core), "GET", "/companies.json").Body);
                Assert.Contains(listed, item => (string)item["name"] == "Harbour Glazing");

                // refused: no name, or the name of another company
                Assert.Equal(WebApiResponseCode.ApiError, WebApiBed.Fetch(update, "POST", "/companies", new { company = new { name = "  " } }).ResponseCode);
                var duplicate = WebApiBed.Fetch(update, "POST", "/companies", new { company = new { name = "harbour glazing" } });
                Assert.Equal(WebApiResponseCode.ExistsError, duplicate.ResponseCode);
                // The refusal body gives the existing company's id under errors.company.id.
                Assert.Equal(company.Id, (int)JObject.Parse(duplicate.Body)["errors"]["company"]["id"]);
            }
        }
    }
}
