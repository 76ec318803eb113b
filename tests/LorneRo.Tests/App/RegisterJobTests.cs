using System;
using System.Linq;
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
            var answer = device.Run("fetch " + request).Split('\n', StringSplitOptions.RemoveEmptyEntries);
            Assert.Contains("status: Resolve", answer);
            return JToken.Parse(answer.Last(line => !line.StartsWith("java side")));
        }

        [Fact]
        public void PunchLists_RegisterListsTheServersPunchList_AndItsPdfOpens()
        {
            using (var device = new Device())
            {
                SelectProject(device);
                device.Run("menu ProjectActions");
                device.Showing("title: Punch lists - Harbour View Apartments", "menu View");

                var punchList = Assert.Single(Fetch(device, "get /reports.json"));
                Assert.Equal("Level 1 snags", (string)punchList["name"]);
                Assert.True((bool)Fetch(device, "patch /execute/50/Download")["has_punchlist"]);
                Fetch(device, "patch /execute/50/View");

                Assert.Contains("page http://private.ape/customer_" + _server.Server + "/pdfview", device.Showing("title: 50 Level 1 snags.pdf"));
                Assert.Equal(1, (int)Fetch(device, "get /document.json")["PageCount"]);
            }
        }
    }
}
