using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorneRo.Shared.ViewModel
{
    /// <summary>
    /// Type representing a filter for list of forms in project areas, including forms, memos, actions
    /// e.g allows the use to search for 'open forms' or 'aaa'
    /// </summary>
    public class ItemFilter
    {
        public static Dictionary<string, string> GetFilterForViewModel(IProjectStateContainer projectStateContainer, Type viewModelType)
        {
            var app = projectStateContainer.App;
            // Lowercased so the server match ignores case; Get and Set must normalise the same way
            // or stored filters are never found.
            var server = projectStateContainer.ServerApi.ConnectedServer.ToLowerInvariant();
            var projectId = projectStateContainer.Project.Id;
            // Only the simple type name is used, so same-named view models in different namespaces
            // share a filter.
            var type = viewModelType.Name;

            var existingFilters = app.GetSetting<List<ItemFilter>>(AppSetting.ProjectAreaItemFilter) ?? new List<ItemFilter>();
            var matched = existingFilters.FirstOrDefault(item => item.Server == server && item.ProjectId == projectId && item.Type == type);
            // Null when the setting is missing or no entry matches this server, project and type.
            return matched?.Filter;
        }

        public static void SetFilterForViewModel(IProjectStateContainer projectStateContainer, Type viewModelType, Dictionary<string, string> filter)
        {
            var app = projectStateContainer.App;
            var server = projectStateContainer.ServerApi.ConnectedServer.ToLowerInvariant();
            var projectId = projectStateContainer.Project.Id;
            var type = viewModelType.Name;

            var allFilters = app.GetSetting<List<ItemFilter>>(AppSetting.ProjectAreaItemFilter) ?? new List<ItemFilter>();
            var existing = allFilters.FirstOrDefault(item => item.Server == server && item.ProjectId == projectId && item.Type == type) ?? new ItemFilter
            {
                Server = server,
                ProjectId = projectId,
                Type = type
            };

            // A new entry is not yet in the list, so the Remove below then changes nothing.
            existing.Filter = filter;

            //remove it from the list if it already exists, and re-add it at the end (so MRU order is preserved)
            allFilters.Remove(existing);

            //add  - but only if the filter is going to be set!
            if (filter != null && filter.Count > 0)
            {
                // A null or empty filter leaves the entry removed, so Get then returns null.
                allFilters.Add(existing);
            }

            app.SetSetting(AppSetting.ProjectAreaItemFilter, allFilters);
        }

        /// <summary>
        /// Server connected to
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Project
        /// </summary>
        public int ProjectId { get; set; }

        /// <summary>
        /// The view model type name, e.g 'ProjectFormsViewModel'
        /// 
        /// It's just a string, so we don't have to worry about changing type names
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// The actual filter that was previously used
        /// </summary>
        public Dictionary<string, string> Filter { get; set; }
    }
}
