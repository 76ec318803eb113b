/*
 * Drives the core and project state containers through full sync cycles. Synchronize builds a core
 * container, syncs it, opens project 7's container, syncs that, and waits for both background
 * SQLite saves. Each test first syncs from the fed server JSON. It then syncs again through an
 * offline FedServerApi, so every value must come back from the files in the setup's temp folder.
 * The tests cover restore, deletes and a rejected transaction, a rerun migration, and a locally
 * committed form that stays unsubmitted across a restart.
 */
using System.IO;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.Data
{
    /// <summary>
    /// State containers fed server transactions, persisted through the SQLite adapter and restored by new containers.
    /// </summary>
    [Collection(DataLayerCollection.Name)]
    public class StateContainerTests
    {
        // What the server answers to ape_db_events/list: committed is the entity's JSON as a string.
        private const string ServerTransactions = @"{""transactions"":[
 {""id"":1,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""UPDATE_ORGANISATION"",""committed"":""{\""id\"":1,\""name\"":\""Velte Build\""}""},
 {""id"":2,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""NEW_USER"",""committed"":""{\""id\"":5,\""name\"":\""Ann\"",\""email\"":\""ann@example.com\""}""},
 {""id"":3,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""NEW_PROJECT"",""committed"":""{\""id\"":7,\""job_number\"":\""J1\"",\""name\"":\""Tower\"",\""project_members\"":[{\""id\"":70,\""user_id\"":5,\""permission_level\"":1}]}""},
 {""id"":4,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""PUBLISH_TEMPLATE"",""committed"":""{\""published_template\"":{\""id\"":21,\""name\"":\""Daily diary\"",\""type\"":\""PublishedTemplate\"",\""published_version\"":1,\""sections\"":[{\""id\"":30,\""name\"":\""Weather\"",\""order\"":1,\""collapsed\"":true,\""fields\"":[{\""id\"":40,\""display_name\"":\""Notes\"",\""order\"":1}]}]}}""},
 {""id"":5,""core"":false,""project_id"":7,""status"":""ACCEPTED"",""transaction_type"":""NEW_FORM"",""committed"":""{\""id\"":100,\""template_id\"":21,\""project_id\"":7,\""name\"":\""Diary 1\"",\""status\"":1}""}
],""meta"":{""count"":5}}";

        /// <summary>The core container and project 7's container, synchronized with the server API given.</summary>
        private static ProjectStateContainer Synchronize(DataLayerSetup setup, IServerApi serverApi)
        {
            var core = new CoreStateContainer(setup.App, serverApi);
            core.Synchronize();
            // The project comes from the core container's data, so the core sync must run first.
            var projectContainer = ProjectStateContainer.GetForProject(setup.App, serverApi, core, core.Projects.GetById(7));
            projectContainer.Synchronize();
            // Both waits are needed before a later container reads the same SQLite files.
            DataLayerSetup.WaitForEntitiesPersisted(core);
            DataLayerSetup.WaitForEntitiesPersisted(projectContainer);
            return projectContainer;
        }

        [Fact]
        public void CoreAndProjectContainersRestoreFromSqliteWhatTheServerSent()
        {
            using (var setup = new DataLayerSetup())
            {
                var fed = Synchronize(setup, new FedServerApi(setup.App, ServerTransactions));
                Assert.Equal("Diary 1", fed.Forms.GetById(100).Name);

                // the app starts again offline: everything comes from the SQLite files
                var restored = Synchronize(setup, new FedServerApi(setup.App));
                // The restored project container keeps a link to its core container, which is read
                // here.
                var restoredCore = restored.CoreStateContainer;

                Assert.Equal("Velte Build", restoredCore.Organisation.Name);
                // An address given with an uppercase local part still finds the user, so email
                // lookup ignores case.
                Assert.Equal("ann@example.com", restoredCore.GetUserFromEmail("ANN@example.com").Email);
                // The member arrived nested in the NEW_PROJECT transaction's project_members, yet
                // it is restored as its own entity carrying project id 7.
                Assert.Equal(7, restoredCore.GetProjectMembers().Single().ProjectId);
                var template = restoredCore.Templates.GetById(21);
                // Materialize is called before reading the sections.
                template.Materialize();
                Assert.Equal("Notes", template.Sections.GetById(30).Fields.GetById(40).DisplayName);
                Assert.Equal(21, restored.Forms.GetById(100).TemplateId);
                // Forms that came from the server restore as synced.
                Assert.True(restored.Forms.GetById(100).IsSynced);
            }
        }

        [Fact]
        public void DeletesMarkRootsDeletedAndRemoveChildren()
        {
            const string deletes = @"{""transactions"":[
 {""id"":6,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""DELETE_PROJECT_MEMBER"",""committed"":""{\""id\"":70,\""user_id\"":5}""},
 {""id"":7,""core"":true,""status"":""ACCEPTED"",""transaction_type"":""UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE"",""committed"":""{\""id\"":21,\""sections\"":[{\""id\"":30,\""_destroy\"":true},{\""id\"":31,\""name\"":\""Labour\"",\""order\"":2}]}""},
 {""id"":8,""core"":true,""status"":""REJECTED"",""transaction_type"":""DELETE_TEMPLATE"",""committed"":""{\""id\"":21}""}
],""meta"":{""count"":3}}";
            using (var setup = new DataLayerSetup())
            {
                var core = Synchronize(setup, new FedServerApi(setup.App, ServerTransactions)).CoreStateContainer;
                // Reset swaps in a server that feeds only transactions 6 to 8, so the next sync
                // applies them on top of the restored state.
                core.Reset(new FedServerApi(setup.App, deletes));
                core.Synchronize();
                DataLayerSetup.WaitForEntitiesPersisted(core);

                // A deleted project member drops out of GetProjectMembers but stays in
                // ProjectMembers with IsDeleted set.
                Assert.Empty(core.GetProjectMembers());
                Assert.True(core.ProjectMembers.GetById(70).IsDeleted);
                var template = core.Templates.GetById(21);
                template.Materialize();
                // Transaction 8 was REJECTED, so its delete is not applied and the template stays.
                Assert.False(template.IsDeleted);
                // _destroy on section 30 removes it while section 31 is added, leaving only 31.
                Assert.Equal(new[] { 31 }, template.Sections.Keys);
                Assert.Equal("Labour", template.Sections.GetById(31).Name);
            }
        }

        [Fact]
        public void MigrationNotYetRunReprocessesTheTemplatesItConcerns()
        {
            using (var setup = new DataLayerSetup())
            {
                Synchronize(setup, new FedServerApi(setup.App, ServerTransactions));

                // a database from before the collapsed-sections migration: its template row was saved without it
                var path = Path.Combine(FileIO.GetFolderPath(Folder.Personal), FedServerApi.ServerName + ".sqlite");
                // Removing the migration's marker row and changing the template's name makes the
                // next open look like a database that never ran that migration.
                using (var db = new SQLite.SQLiteConnection(path))
                {
                    db.Execute("DELETE FROM DbMigration WHERE Id = '_20170913TemplateCollapsedSetting'");
                    db.Execute("UPDATE DbTemplate SET Name = 'saved before the migration' WHERE Id = 21");
                }

                var restoredCore = Synchronize(setup, new FedServerApi(setup.App)).CoreStateContainer;

                // With the marker gone, the restore reprocesses template 21, and the altered name
                // gives way to the one the server sent.
                Assert.Equal("Daily diary", restoredCore.Templates.GetById(21).Name);
            }
        }

        [Fact]
        public void FormCreatedLocallyShowsAsUnsubmittedAndStaysSoAfterRestart()
        {
            using (var setup = new DataLayerSetup())
            {
                var projectContainer = Synchronize(setup, new FedServerApi(setup.App, ServerTransactions));
                var user = projectContainer.CoreStateContainer.GetUserFromEmail("ann@example.com");

                var form = new Form { TemplateId = 21, ProjectId = 7, Name = "Site walk", Status = FormStatus.Draft };
                // CreateTransaction builds a NEW_FORM transaction against the Forms set;
                // CommitTransaction applies it locally and returns the entities it produced.
                var transaction = projectContainer.CreateTransaction(TransactionType.NEW_FORM, projectContainer.Forms, form);
                var created = projectContainer.CommitTransaction(user, transaction).OfType<Form>().Single();

                Assert.True(created.IsNotSynced);
                // A locally created entity has a negative id until the server assigns one.
                Assert.True(created.Id < 0);
                Assert.Equal(TransactionStatus.SUBMITTED, transaction.Status);
                // SubmittedFromDevice is the DeviceId set in DataLayerSetup, and Submitted holds
                // the form's data including its name.
                Assert.Equal("test-device", transaction.SubmittedFromDevice);
                Assert.Contains("Site walk", transaction.Submitted);

                var restored = Synchronize(setup, new FedServerApi(setup.App));
                var restoredForm = restored.GetForms().Single(item => item.Name == "Site walk");
                Assert.True(restoredForm.IsNotSynced);
                // The unsubmitted transaction is restored with the same SubmitterTransactionId and
                // is reached through the form's UnsubmittedTransactionIds.
                Assert.Equal(transaction.SubmitterTransactionId, restored.GetUnsubmittedTransactions(restoredForm.UnsubmittedTransactionIds).Single().SubmitterTransactionId);
                Assert.True(restored.Forms.GetById(100).IsSynced);
            }
        }
    }
}
