/*
 * End-to-end form tests: each one drives a Device through menus, taps and fetch commands that
 * stand in for the register's and editor's page scripts, and reads the answers as JSON. NewForm
 * makes a form, and Synced waits until the server has it by polling /forms.json until the form has
 * a server id and the expected status. ServerRecord reads the server's saved state file to see
 * what was last committed for an id. Each test builds its own Device in a using block, so it runs
 * on fresh storage and its app process is killed at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorneRo.Tests.App
{
    // Job 5, forms: the register's page and the form editor's page ask the app as their scripts would (fetch).
    public partial class JobTests
    {
        // The last line of a fetch's answer: the handler's JSON
        private static JToken Answer(string output) =>
            JToken.Parse(output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Last(line => line.StartsWith("[") || line.StartsWith("{")));

        // The forms register's item once the server has it (the app syncs on its own)
        private static JObject Synced(Device device, string name, int status)
        {
            // Polls once a second for up to 90 seconds; a form counts only when is_synced is true,
            // its id is positive and its status matches, so a form still at status 0 is not taken
            // for one saved at status 1.
            var deadline = DateTime.UtcNow.AddSeconds(90);
            while (true)
            {
                var item = Answer(device.Run("fetch get /forms.json")).OfType<JObject>().FirstOrDefault(form => (string)form["name"] == name);
                if (item != null && (bool)item["is_synced"] && (int)item["id"] > 0 && (int)item["status"] == status) return item;
                if (DateTime.UtcNow > deadline) throw new TimeoutException($"{name} was not synced with status {status}: {item}");
                Thread.Sleep(1000);
            }
        }

        // The record as the server last committed it
        private JObject ServerRecord(int id) => JObject.Parse(File.ReadAllText(Path.Combine(_server.DataDir, "state.json")))["Transactions"]
            .Select(transaction => (string)transaction["committed"]).Where(json => json?.StartsWith("{") == true).Select(JObject.Parse)
            .Last(record => (int?)record["id"] == id);

        // Create, the template picked in the popup, the save menu item, then the page posts the form and goes back
        private static JObject NewForm(Device device, string name, string save, int status)
        {
            device.Run("menu Create");
            // The app keeps working after tap returns, so the save item is waited for with Showing
            // before it is chosen.
            Assert.Contains("tapped", device.Run("tap Site Inspection"));
            device.Showing($"\"{save}\"");
            Assert.Contains("chose " + save, device.Run("menu " + save));
            // The body's json field holds the form as a string of JSON, hence the escaped quotes;
            // template 31 and project 10 are fixed, and the answer must report status Resolve.
            Assert.Contains("status: Resolve", device.Run("fetch post /forms {\"json\":\"{\\\"status\\\":" + status + ",\\\"template_id\\\":31,\\\"project_id\\\":10,\\\"name\\\":\\\"" + name + "\\\"}\"}"));
            device.Run("fetch get /forms");
            return Synced(device, name, status);
        }

        [Fact]
        public void Form_CreatedFromTemplate_SavedToDraft_ThenEditedAndSavedToProject()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                // Status 0 saves a draft; the server id is kept for the edit URL and for the
                // record lookup.
                var id = (int)NewForm(device, "Level 2 inspection", "Save to Draft", 0)["id"];

                device.Run($"fetch patch /execute/{id}/Edit");
                device.Showing($"/forms/{id}/edit");
                // Showing's screen and the menu's output are joined, so the assertion passes if
                // either one contains the choice; the menu item is chosen only once its label is
                // on screen.
                Assert.Contains("chose Save to Project", device.Showing("\"Save to Project\"") + device.Run("menu Save to Project"));
                // Doubled braces are literal braces in the interpolated string; the post carries
                // the same id, status 1 and a new name.
                device.Run($"fetch post /forms/{id} {{\"json\":\"{{\\\"id\\\":{id},\\\"status\\\":1,\\\"template_id\\\":31,\\\"project_id\\\":10,\\\"name\\\":\\\"Level 2 inspection, east wing\\\"}}\"}}");
                device.Run("fetch get /forms");

                Synced(device, "Level 2 inspection, east wing", 1);
                // The app's register alone is not enough: the server's committed record must hold
                // the new status and name.
                var onServer = ServerRecord(id);
                Assert.Equal(1, (int)onServer["status"]);
                Assert.Equal("Level 2 inspection, east wing", (string)onServer["name"]);
            }
        }

        [Fact]
        public void FormViewer_ToolbarEdit_WaitsForThePagesFirstNotification()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                var id = (int)NewForm(device, "Hoarding check", "Save to Project", 1)["id"];
                device.Run($"fetch get /forms/{id}");
                device.Showing("\"Edit\"");

                // the page has told the app nothing yet: Edit does nothing
                device.Run("menu Edit");
                Assert.Contains("- TextView \"Edit\"", device.Run("screen"));
                // once its script has sent a notification, Edit makes the form writeable
                device.Run("notify {\"type\":\"FormStateDetailsUpdated\"}");
                device.Run("menu Edit");
                // After the notification, the same menu tap turns the toolbar's Edit into Save;
                // Showing waits for Save because the change can come after the command returns.
                Assert.DoesNotContain("- TextView \"Edit\"", device.Showing("- TextView \"Save\""));
            }
        }

        [Fact]
        public void FormsRegister_FilterAndApprovalsView_NarrowTheList()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                var draft = (int)NewForm(device, "Scaffold check", "Save to Draft", 0)["id"];
                var open = (int)NewForm(device, "Crane lift plan", "Save to Project", 1)["id"];

                // the page's filter: drafts only
                device.Run("fetch put /projects/10/form_filters/2 {\"form_filter\":{\"statuses\":[0],\"date_raised_from\":null,\"date_raised_to\":null}}");
                // With statuses [0] saved, the register lists the draft but not the form saved
                // with status 1.
                var drafts = Answer(device.Run("fetch get /forms.json"));
                Assert.Contains(drafts, form => (int)form["id"] == draft);
                Assert.DoesNotContain(drafts, form => (int)form["id"] == open);
                Assert.Equal(new JArray(0), Answer(device.Run("fetch get /projects/10/form_filters/2"))["statuses"]);
                // The filter is cleared again, or the last register check would still hide the
                // open form.
                device.Run("fetch put /projects/10/form_filters/2 {\"form_filter\":{\"statuses\":[],\"date_raised_from\":null,\"date_raised_to\":null}}");

                // the Approvals menu item has the page ask for the forms waiting on this user: none is
                Assert.Contains("chose Approvals", device.Run("menu Approvals"));
                // Neither form posted in this test carries an approval section, and the list comes
                // back empty.
                Assert.Empty(ToApprove(device));
                Assert.Equal(0, (int)Answer(device.Run("fetch get /forms/approvals_totals.json"))["approvalsToApproveCount"]);
                // and the register again lists them all
                Assert.Contains(Answer(device.Run("fetch get /forms.json")), form => (int)form["id"] == open);
            }
        }

        // The forms waiting on this user, as the page's approvals view asks them with the register's filter
        private static JToken ToApprove(Device device)
        {
            // The saved filter is sent back as a compact JSON string inside the body, not as a
            // nested object.
            var filters = Answer(device.Run("fetch get /projects/10/form_filters/2")).ToString(Newtonsoft.Json.Formatting.None);
            return Answer(device.Run("fetch post /forms/approvals.json " + new JObject { ["view"] = "ToApprove", ["filters"] = filters }.ToString(Newtonsoft.Json.Formatting.None)));
        }

        // The approval section (Permit to Work, section 371) as the page saves it: status 372, approver 373, requester 374
        private static string Approval(int id, string status, int approver, int requester) => new JObject { ["json"] = new JObject { ["id"] = id, ["status"] = 1,
            ["template_id"] = 37, ["project_id"] = 10, ["name"] = "Hot works permit", ["form_sections"] = new JArray(new JObject { ["section_id"] = 371,
            ["field_values"] = new JArray(new JObject { ["field_id"] = 372, ["value"] = status }, new JObject { ["field_id"] = 373, ["user_id"] = approver },
            new JObject { ["field_id"] = 374, ["user_id"] = requester }) }) }.ToString(Newtonsoft.Json.Formatting.None) }.ToString(Newtonsoft.Json.Formatting.None);

        [Fact]
        public void Approval_SubmittedByBob_ShowsInAlicesToApprove_AndHerApprovalReachesTheServer()
        {
            // id is declared out here so that it outlives Bob's device, which is killed and has
            // its storage deleted before Alice's device starts.
            int id;
            using (var bob = new Device())
            {
                SelectProject(bob, "bob@builder.example");
                bob.Run("menu Create");
                Assert.Contains("tapped", bob.Run("tap Permit to Work"));
                bob.Showing("\"Save to Project\"");
                bob.Run("menu Save to Project");
                // Id -1 marks a new form; the section says SUBMITTED, with user 2 as approver and
                // user 3 as requester.
                Assert.Contains("status: Resolve", bob.Run("fetch post /forms " + Approval(-1, "SUBMITTED", 2, 3)));
                bob.Run("fetch get /forms");
                id = (int)Synced(bob, "Hot works permit", 1)["id"];
            }
            using (var alice = new Device())
            {
                SelectProject(alice);
                // Alice's device starts on fresh storage, so the form reaches it through the
                // server; her to-approve list must hold it with approval_status submitted.
                Assert.Contains(ToApprove(alice), form => (int)form["id"] == id && (string)form["approval_status"] == "submitted");

                alice.Run($"fetch patch /execute/{id}/Edit");
                alice.Showing($"/forms/{id}/edit");
                // She saves the same form with the section set to APPROVED.
                alice.Run($"fetch post /forms/{id} " + Approval(id, "APPROVED", 2, 3));
                var deadline = DateTime.UtcNow.AddSeconds(90);
                // Reads the server's committed record once a second, for up to 90 seconds, until
                // its approval_status is approved.
                while ((string)ServerRecord(id)["approval_status"] != "approved")
                {
                    Assert.True(DateTime.UtcNow < deadline, "the approval did not reach the server: " + ServerRecord(id));
                    Thread.Sleep(1000);
                }
            }
        }

        [Fact]
        public void ClosedForm_PdfFromTheServer_ViewedAndSentByEmail()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                var id = (int)NewForm(device, "Handover walk", "Save to Project", 1)["id"];
                // Closing is checked through sync, where a closed form must reach status 4.
                device.Run($"fetch patch /execute/{id}/Close");
                Synced(device, "Handover walk", 4);

                // GetPdf must report a PDF before ViewPdf opens it, and the viewer at /pdfview
                // must then report a one-page document.
                Assert.True((bool)Answer(device.Run($"fetch patch /execute/{id}/GetPdf"))["has_pdf"]);
                device.Run($"fetch patch /execute/{id}/ViewPdf");
                device.Showing("/pdfview");
                Assert.Equal(1, (int)Answer(device.Run("fetch get document.json"))["PageCount"]);
                device.Run("menu Done");

                // the e-mail app the app opens answers only when the person comes back from it
                Assert.Contains("the app opened android: Intent { act=android.intent.action.CHOOSER", device.Run($"fetch patch /execute/{id}/Send"));
            }
        }
    }
}
