/*
 * Extends JobTests with helpers that play the register pages' script. Fetch runs a fetch on the
 * device and parses the last JSON line of the answer. Listed polls a register's list until an item
 * matches. Save lifts the form's JSON out of the page markup, lets the test change it, and posts
 * it back. CreateSaveAndOpen chains these: it opens Create, picks a template, saves a named item,
 * waits for the synced item to be listed with a server id, and opens it. Each test first selects
 * the first seeded project.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorneRo.Tests.App
{
    // The registers' jobs (actions, memos/RFIs, punch lists) through the start program, as the page's script asks them.
    public partial class JobTests
    {
        // The page's fetch; the JSON it is answered with
        private static JToken Fetch(Device device, string request)
        {
            // Empty lines are dropped, and a "status: Resolve" line must be present or the fetch
            // counts as failed.
            var answer = device.Run("fetch " + request).Split('\n', StringSplitOptions.RemoveEmptyEntries);
            Assert.Contains("status: Resolve", answer);
            // The body may be an array or an object. The last line starting with either bracket is
            // taken.
            return JToken.Parse(answer.Last(line => line.StartsWith("[") || line.StartsWith("{")));
        }

        // The register's page asked until its list shows what is looked for (the app syncs with the server meanwhile)
        private static JToken Listed(Device device, string register, Func<JToken, bool> found)
        {
            // Allows 90 seconds, with a two-second sleep after each miss.
            var deadline = DateTime.UtcNow.AddSeconds(90);
            for (JToken list; ; Thread.Sleep(2000))
            {
                if ((list = Fetch(device, $"get /{register}.json")).Any(found)) return list.First(found);
                // The deadline is checked only after a fetch, so a last attempt is always made.
                // The timeout message carries the last list for diagnosis.
                if (DateTime.UtcNow > deadline) throw new TimeoutException($"/{register}.json did not list it: {list}");
            }
        }

        // The page's save: the form's data (form-data-json in the page's body) with the user's entries, posted as the page posts it
        private static JToken Save(Device device, string register, Action<JObject> enter)
        {
            // Singleline lets "." span newlines inside the textarea. The lazy group stops at the
            // first closing tag. With no match the group is empty and the parse below throws.
            var data = Regex.Match(device.Run("page"), "id=\"form-data-json\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value;
            // The textarea content is HTML-escaped, so it is decoded before parsing.
            var form = JObject.Parse(WebUtility.HtmlDecode(data));
            enter(form);
            // The form is sent as a string inside a "json" property, so it is JSON encoded twice,
            // once for the form and once for the wrapper.
            var body = new JObject { ["json"] = form.ToString(Formatting.None) }.ToString(Formatting.None);
            // The form's own id selects the post address, for example "post /actions/<id> {…}".
            return Fetch(device, $"post /{register}/{form["id"]} {body}");
        }

        // Create from the template picked in the popup, the page's Save to Project, then the item opened from the register once synced
        private void CreateSaveAndOpen(Device device, string register, string template, int templateId, string name)
        {
            device.Showing($"\"{template}\"", "menu Create");
            device.Showing($"/templates/{templateId}/new_base_form", "tap " + template);
            // The name is what Listed matches on later, and the status is set to 1 along with it.
            Save(device, register, form => { form["name"] = name; form["status"] = 1; });
            device.Run($"fetch get /{register}");

            // Requires a positive id as well as the name, so a listing of the saved item without a
            // positive id does not count.
            var item = Listed(device, register, listed => (string)listed["name"] == name && (int)listed["id"] > 0);
            Fetch(device, $"get /{register}/{item["id"]}");
            // The opened page's address ends with the item's id, which ties the title shown to the
            // listed item.
            Assert.Contains($"page http://private.ape/customer_{_server.Server}/{register}/{item["id"]}", device.Showing("title: " + template));
        }

        [Fact]
        public void Actions_CreatedFromATemplateAndSaved_AreListedAndOpen_AndMakeAPunchList()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                device.Run("menu ProjectActions");
                CreateSaveAndOpen(device, "actions", "Defect Action", 33, "Cracked tile in lobby");

                device.Run("back");
                device.Showing("title: Request punch list", "menu Punch lists > Create");
                // The first field of the first section takes the punch list's name, which is later
                // matched in the reports list.
                Save(device, "createpunchlist", form => form["form_sections"][0]["field_values"][0]["value"] = "Lobby punch list");
                device.Showing("Punch List Submitted");
                device.Run("tap OK");
                device.Showing("title: Punch lists", "menu Punch lists > View");
                // Waits for the punch list to be listed with synced true, then expects its status
                // to be 5.
                Assert.Equal(5, (int)Listed(device, "reports", item => (string)item["name"] == "Lobby punch list" && (bool)item["synced"])["status"]);
            }
        }

        [Fact]
        public void Memos_CreatedFromATemplateAndSaved_AreListedAndOpen()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                device.Run("menu ProjectMemos");
                CreateSaveAndOpen(device, "memos", "Site Memo", 35, "Level 3 access closed");
            }
        }

        [Fact]
        public void PunchLists_RegisterListsTheServersPunchList_AndItsPdfOpens()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                device.Run("menu ProjectActions");
                device.Showing("title: Punch lists - Harbour View Apartments", "menu Punch lists > View");

                Assert.Contains(Fetch(device, "get /reports.json"), item => (string)item["name"] == "Level 1 snags" && (int)item["id"] == 50);
                // The Download step must report has_punchlist before the View step opens the PDF.
                Assert.True((bool)Fetch(device, "patch /execute/50/Download")["has_punchlist"]);
                Fetch(device, "patch /execute/50/View");

                Assert.Contains("page http://private.ape/customer_" + _server.Server + "/pdfview", device.Showing("title: 50 Level 1 snags.pdf"));
                // The opened document reports one page.
                Assert.Equal(1, (int)Fetch(device, "get /document.json")["PageCount"]);
            }
        }
    }
}
