/*
 * A membership root entity linking a user to a project with a permission level, an approval flag
 * and approver type ids. It reports the ProjectMember type code.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class ProjectMember : EntityRoot
    {
        /// <summary>
        /// Levels compared with <see cref="Model.PermissionLevel"/> by value.
        /// </summary>
        public enum PermissionLevels
        {
            ReadOnly = PermissionLevel.ReadOnly,
            /// <summary>
            /// Shares the numeric value of CreateRecords, so casting between the two enums keeps
            /// the level.
            /// </summary>
            ReadWrite = PermissionLevel.CreateRecords,
        }

        [JsonProperty("project_id")]
        public int ProjectId { get; set; }

        [JsonProperty("user_id")]
        public int UserId { get; set; }

        [JsonProperty("permission_level")]
        public PermissionLevel PermissionLevel { get; set; }

        [JsonProperty("can_approve")]
        public bool CanApprove { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new member has no approver types rather than null.
        /// </summary>
        [JsonProperty("approver_type_ids")]
        public List<int> ApproverTypeIds { get; set; } = new List<int>();

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.ProjectMember;
        }
    }
}
