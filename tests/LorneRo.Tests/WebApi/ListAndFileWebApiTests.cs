/*
 * Exercises the web APIs that the app's pages call for project lists, organisation people lists,
 * work breakdown items and files held on the device. Requests go through WebApiBed.Fetch with a
 * method, a URL and an optional body. Answers are read as JSON, binary bodies, MIME types,
 * response codes or statuses. Data comes from a WebApiBed or from ProjectBed, both held in memory.
 */
using System.Linq;
using LorneRo.Shared.ViewModel;
using LorneRo.Shared.WebApi;
using LorneRo.Tests.Data;
using LorneRo.Tests.ViewModel;
using Newtonsoft.Json.Linq;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.WebApi
{
    /// <summary>
    /// Membership in the data-layer collection keeps xUnit from running these tests in parallel
    /// with the others in that collection.
    /// </summary>
    [Collection(DataLayerCollection.Name)]
    public class ListAndFileWebApiTests
    {
        [Fact]
        public void ProjectListIsServedToThePageAndEditedByIt()
        {
            using (var bed = new WebApiBed())
            {
                var lists = new ProjectListWebApi(bed.Project);

                var all = JArray.Parse(WebApiBed.Fetch(lists, "GET", "/projects/7/project_lists.json").Body);
                // List ids 60 and 61 and their entries come from the bed's data.
                Assert.Equal("Trades", (string)all.Single(item => (int)item["standard_project_list_id"] == 60)["name"]);
                var list = JObject.Parse(WebApiBed.Fetch(lists, "GET", "/projects/7/project_lists/61.json").Body);
                Assert.Equal(new[] { "Electrical", "Plumbing" }, list["entries"].Select(item => (string)item["name"]));
                // An id the project lacks answers NotFound.
                Assert.Equal(WebApiResponseCode.NotFound, WebApiBed.Fetch(lists, "GET", "/projects/7/project_lists/999.json").ResponseCode);

                var update = new UpdateListItemsWebApi(bed.Project);
                // A create operation appends Roofing to the end of list 61; a successful update
                // answers with an empty JSON object.
                var answer = WebApiBed.Fetch(update, "PATCH", "/projects/7/project_lists/61/update_list_items.json", new { item_operations = new[] { new { type = "create", with = new[] { "Roofing" } } } });

                Assert.Equal("{}", answer.Body);
                list = JObject.Parse(WebApiBed.Fetch(lists, "GET", "/projects/7/project_lists/61.json").Body);
                Assert.Equal(new[] { "Electrical", "Plumbing", "Roofing" }, list["entries"].Select(item => (string)item["name"]));
                // The edit is queued as exactly one unsubmitted UPDATE_PROJECT_LIST transaction,
                // reached through the list's own UnsubmittedTransactionIds.
                var transaction = bed.Project.GetUnsubmittedTransactions(bed.Project.ProjectLists.GetById(61).UnsubmittedTransactionIds).Single();
                Assert.Equal(TransactionType.UPDATE_PROJECT_LIST, transaction.TransactionType);

                // an item the list does not hold is refused and the user told
                var refused = WebApiBed.Fetch(update, "PATCH", "/projects/7/project_lists/61/update_list_items.json", new { item_operations = new[] { new { type = "delete", where = new[] { "Glazing" } } } });
                Assert.Equal(WebApiResponseCode.ApiError, refused.ResponseCode);
                Assert.Equal("Error Updating List", bed.App.Messages.Single().Title);
            }
        }

        [Fact]
        public void PeopleAsAListAreTheOrganisationsPeopleList()
        {
            var project = ProjectBed.Create();
            var people = new OrganisationList { Id = 3, Name = "Site people", Type = OrganisationListType.People, Version = 2 };
            people.Fields[1] = new OrganisationListField { Id = 1, DisplayName = "Name" };
            people.Items[1] = new OrganisationListItem { Id = 1, Name = "Ann" };
            people.Items[1].Values[1] = new OrganisationListItemField { Id = 1, FieldId = 1, Value = "Ann" };
            // The people list is registered in the core container under its Id, where the as_list
            // request finds it.
            project.CoreStateContainer.OrganisationLists[3] = people;

            // With as_list=true, the people list comes back in list shape, with its name and its
            // rows.
            var list = JObject.Parse(WebApiBed.Fetch(new OrganisationListWebApi(project.CoreStateContainer), "GET", "/people.json?as_list=true").Body);

            Assert.Equal("Site people", (string)list["name"]);
            Assert.Equal("Ann", (string)list["rows"].Single()["name"]);
        }

        [Fact]
        public void WorkItemIsReadFromTheProjectItsLinkNames()
        {
            var project = ProjectBed.Create();
            // A second project, 8, is registered in the core container and gets its own container;
            // both projects hold a WBS item with Id 2.
            var other = project.GetForProject(project.CoreStateContainer.Projects[8] = new Project { Id = 8, Name = "Depot" });
            project.WorkBreakdownStructureItems[2] = new WorkBreakdownStructureItem { Id = 2, Name = "Level 1" };
            other.WorkBreakdownStructureItems[2] = new WorkBreakdownStructureItem { Id = 2, Name = "Roof" };

            // The API is built on project 7, but the URL names project 8, so the item comes from
            // project 8.
            var item = JObject.Parse(WebApiBed.Fetch(new WbsItemWebApi(project), "GET", "/projects/8/wbs_items/2.json").Body);

            Assert.Equal("Roof", (string)item["name"]);
        }

        [Fact]
        public void FilesOfTheOpenFormAndCapturedFilesAreServedFromTheDevice()
        {
            using (var bed = new WebApiBed())
            {
                // the form as the app opens it
                var form = (Form)bed.Project.Forms.GetById(100).MaterializeClone();
                var viewModel = new ProjectFormViewModel(bed.App, bed.Project) { Template = bed.Project.CoreStateContainer.Templates.GetById(21), TemplatedItem = form };
                var signature = new byte[] { 1, 2, 3 };
                // Saves three bytes as attachment 900 and waits for the save to finish before
                // serving.
                bed.Project.SaveAttachment(new File { Id = 900 }, signature).Wait();
                var storedFiles = new StoredFilesWebApi<Form, ProjectFormViewModel>(viewModel);

                var stored = WebApiBed.Fetch(storedFiles, "GET", "/stored_files/900");
                Assert.Equal(signature, stored.BinaryBody);
                Assert.Equal("image/png", stored.MimeType);
                // 901 was never saved, so the answer is NotFound.
                Assert.Equal(WebApiResponseCode.NotFound, WebApiBed.Fetch(storedFiles, "GET", "/stored_files/901").ResponseCode);

                // a photo just captured (CaptureDeviceFileWebApi answers its client reference, md5 and type)
                var photo = new File { ClientReference = "7f1c2a90-5e4b-4c8e-9d51-0c2f6b1d8e43", DataMD5 = "c4ca4238a0b923820dcc509a6f75849b", ContentType = "image/jpeg" };
                bed.Project.SaveAttachment(photo, new byte[] { 9, 8 }).Wait();
                var attachments = new GetAttachmentWebApi(bed.Project);

                // The lookup uses the client reference and data MD5 saved above; name and content
                // type are also carried in the query.
                var captured = WebApiBed.Fetch(attachments, "GET", "/get_attachment?client_reference=7f1c2a90-5e4b-4c8e-9d51-0c2f6b1d8e43&data_md5=c4ca4238a0b923820dcc509a6f75849b&name=image_1.jpg&content_type=image%2Fjpeg");
                Assert.Equal(new byte[] { 9, 8 }, captured.BinaryBody);
                Assert.Equal("image/jpeg", captured.MimeType);
                // An unknown client reference answers NotFound.
                Assert.Equal(WebApiResponseCode.NotFound, WebApiBed.Fetch(attachments, "GET", "/get_attachment?client_reference=0d4e2a9c-2b7f-4f3e-8a61-5c9b7e3d1f20").ResponseCode);

                // the page's upload handshake: a file already on the device is not sent again
                var uploads = new ApeUploadsWebApi(bed.Project);
                // exists is true for the MD5 of the photo saved above and false for any other, so
                // the page can skip sending a file the device already holds.
                Assert.True((bool)JObject.Parse(WebApiBed.Fetch(uploads, "POST", "/ape_uploads", new { ape_upload = new { data_md5 = "c4ca4238a0b923820dcc509a6f75849b" } }).Body)["exists"]);
                Assert.False((bool)JObject.Parse(WebApiBed.Fetch(uploads, "POST", "/ape_uploads", new { ape_upload = new { data_md5 = "c81e728d9d4c2f636f067f89cc14862c" } }).Body)["exists"]);

                // an image association the form does not hold is rejected
                var images = new ImageAssociationsWebApi<Form, ProjectFormViewModel>(viewModel);
                // This case is signalled by a Reject status rather than by a response code.
                Assert.Equal(WebApiResponseStatus.Reject, WebApiBed.Fetch(images, "GET", "/image_associations/5").Status);
            }
        }
    }
}
