/*
 * Builds a project state container for tests with no network and no database: in-memory
 * transaction storage, an offline-connected ServerApiV3 and a fresh core container.
 */
using System.Collections.Generic;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Api.v3;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;

namespace LorneRo.Tests.ViewModel
{
    // A project as the data layer holds it: settings, an offline-connected server API, state containers kept in memory.
    internal static class ProjectBed
    {
        public static ProjectStateContainer Create(string server = "acme.devserver.example", int projectId = 7, ISettingsProvider settings = null)
        {
            settings = settings ?? new SettingsProvider();
            // Both factories are static and are replaced globally with no restore, so every
            // container built later in the process keeps its transactions in memory until some
            // caller resets them.
            CoreStateContainer.PersistenceAdapterFactory = container => new StateContainerPersistenceAdapterMemory(container, new List<Transaction>());
            ProjectStateContainer.PersistenceAdapterFactory = container => new StateContainerPersistenceAdapterMemory(container, new List<Transaction>());
            var serverApi = new ServerApiV3(settings);
            serverApi.OfflineConnect(server, "site@acme.example");
            var core = new CoreStateContainer(settings, serverApi);
            return ProjectStateContainer.GetForProject(settings, serverApi, core, new Project { Id = projectId, Name = "Harbour Bridge" });
        }
    }
}
