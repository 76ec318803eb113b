/*
 * Runs the project's ServerApiV3 and state containers against a live server shared by the
 * collection's fixture. SignedInDevice gives each call its own device id, connects with a
 * password, and syncs a fresh core container. It returns the API, the container and the settings,
 * which ProjectStateContainer.GetForProject needs. The facts check sign-in, a full downward sync
 * of the seeded data, and a drawing whose file is uploaded on one device and received on another.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using VelteVik.Data.Api;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.Server
{
    // The project's own ServerApiV3 and state containers against the stand-in server and its seed.
    [Collection("StandInServer")]
    public class ServerApiV3Tests
    {
        readonly StandInServer _server;

        public ServerApiV3Tests(StandInServer server)
        {
            _server = server;
        }

        async Task<Tuple<ServerApiV3, CoreStateContainer, DeviceSettings>> SignedInDevice(string email, string password)
        {
            // A fresh GUID device id keeps each signed-in device separate on the shared server.
            var settings = new DeviceSettings("device-" + Guid.NewGuid().ToString("N"));
            var api = new ServerApiV3(settings);
            // A failed sign-in stops the test here, before the sync is attempted.
            Assert.Equal(ConnectResult.Valid, (await api.Connect(_server.Server, email, password)).ConnectResult);
            var core = new CoreStateContainer(settings, api);
            core.Synchronize();
            return Tuple.Create(api, core, settings);
        }

        [Fact]
        public async Task SignIn_WithPassword_AndWrongPasswordIsRefused()
        {
            var api = new ServerApiV3(new DeviceSettings("device-a"));
            // IsServerValid takes the address with its scheme, while Connect takes the bare server
            // name.
            Assert.True(await api.IsServerValid("http://" + _server.Server));

            var refused = await api.Connect(_server.Server, "alice@builder.example", "not-her-password");
            Assert.Equal(ConnectResult.Invalid, refused.ConnectResult);
            // A refused password leaves the API flagged as unauthorized.
            Assert.True(api.IsUnauthorized);

            var result = await api.Connect(_server.Server, "alice@builder.example", "alice-password");
            Assert.Equal(ConnectResult.Valid, result.ConnectResult);
            Assert.Equal("6f1c1f2e-6a57-4f4e-9f0a-2a4c51f3b0a1", result.Uuid);
            Assert.True(api.IsConnected);
        }

        [Fact]
        public async Task SyncDown_BringsTheSeedIntoCoreAndProjectContainers()
        {
            var device = await SignedInDevice("bob@builder.example", "bob-password");
            var core = device.Item2;

            Assert.NotNull(core.LastFullSync);
            Assert.Equal(30, core.Organisation.DefaultClientPollingInterval);
            var bob = core.GetUserFromEmail("bob@builder.example");
            Assert.Equal(new[] { "HV-001", "NS-002" }, core.GetProjectsForUser(bob).Select(item => item.JobNumber));
            // Only published templates are compared, sorted by type, so drafts and arrival order
            // don't matter.
            Assert.Equal(new[] { TemplateType.MEMO_GENERAL, TemplateType.ACTION, TemplateType.FORM, TemplateType.FORM },
                core.GetTemplates().Where(item => item.Type == "PublishedTemplate").Select(item => item.TemplateType).OrderBy(item => item));

            var project = ProjectStateContainer.GetForProject(device.Item3, device.Item1, core, core.Projects.GetById(10));
            project.Synchronize();
            var drawing = project.GetDrawings().Single();
            Assert.Equal("A-101", drawing.Number);
            // The first four bytes of the downloaded drawing must read %PDF.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(project.GetDrawing(drawing), 0, 4));
            // (the job tests share this server and may have added theirs)
            Assert.Contains("Level 1 snags", project.GetPunchLists().Select(item => item.Name));
        }

        [Fact]
        public async Task DrawingCreatedOnOneDevice_ComesDownOnAnother_WithItsUploadedFile()
        {
            var a = await SignedInDevice("alice@builder.example", "alice-password");
            var projectA = ProjectStateContainer.GetForProject(a.Item3, a.Item1, a.Item2, a.Item2.Projects.GetById(11));
            projectA.Synchronize();
            // Random content and a random reference keep this upload unique, since other tests
            // share the server.
            var bytes = Encoding.UTF8.GetBytes("drawing " + Guid.NewGuid());
            var reference = Guid.NewGuid().ToString();
            // Id -1 marks a drawing that is not yet on the server, as locally created entities
            // take negative ids.
            var drawing = new Drawing
            {
                Id = -1, ProjectId = 11, Name = "Roof plan", Number = "A-201", Revision = "A", Current = true,
                DrawingFile = new VelteVik.Data.Storage.Model.File
                {
                    Name = "A-201.pdf", ContentType = "application/pdf", ClientReference = reference, AttachmentName = reference,
                    DataMD5 = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant()
                }
            };
            // The file is saved first so the attachment exists when the NEW_DRAWING transaction is
            // committed and synced.
            await projectA.SaveAttachment(drawing.DrawingFile, bytes);
            projectA.CommitTransaction(a.Item2.GetUserFromEmail("alice@builder.example"), projectA.CreateTransaction(TransactionType.NEW_DRAWING, projectA.Drawings, drawing));
            projectA.Synchronize();
            // Nothing left unsubmitted after the sync shows that the transaction reached the
            // server.
            Assert.Empty(projectA.UnsubmittedTransactions);

            var b = await SignedInDevice("bob@builder.example", "bob-password");
            var projectB = ProjectStateContainer.GetForProject(b.Item3, b.Item1, b.Item2, b.Item2.Projects.GetById(11));
            projectB.Synchronize();
            var received = projectB.GetDrawings().Single(item => item.Number == "A-201");
            received.Materialize();
            // Positive ids show that the drawing and its file came from the server.
            Assert.True(received.Id > 0);
            Assert.True(received.DrawingFile.Id > 0);
            // The bytes must match both when fetched directly through StoredFile and when read
            // through the project container.
            Assert.Equal(bytes, (await b.Item1.StoredFile(received.DrawingFile.Id)).Data);
            Assert.Equal(bytes, projectB.GetDrawing(received));
        }
    }
}
