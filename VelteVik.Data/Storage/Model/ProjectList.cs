/*
 * Holds a project's list entries with the owning project id and a standard project list id, and
 * reports its type code as ProjectList.
 */
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
using static System.String;
using static VelteVik.Common.CoreExtensions;

namespace VelteVik.Data.Storage.Model
{
    public class ProjectList : EntityRoot, IListEntity<ProjectListItem>
    {
        [JsonProperty("project_id")]
        public int ProjectId { get; set; }

        [JsonProperty("standard_project_list_id")]
        public int StandardProjectListId { get; set; }

        /// <summary>
        /// ProjectListItemsSubmittedTransactionConverter writes these items into submitted
        /// transactions, and its WriteListItem emits only each item's Name.
        /// </summary>
        [JsonProperty("project_list_items")]
        [JsonSubmittedTransactionConverter(typeof(ProjectListItemsSubmittedTransactionConverter))]
        public EntityContainer<ProjectListItem> Items { get; set; } = new EntityContainer<ProjectListItem>();

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.ProjectList;
        }
    }
}
