/*
 * Stores a PunchList as a SQLite row: the base DbEntity keeps the full punch list as compressed
 * JSON, and this class copies its project, name, report owner, status, ownership, WBSItems,
 * Companies, timestamps and report id into columns. Constructing from a PunchList runs the base
 * InitFromEntity, which ends by calling InternalInitFromEntity here. GetEntity restores the punch
 * list from the JSON via PunchListJsonSerializer.
 */
using System;

using VelteVik.Data.Storage.Model;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbPunchList : DbEntity<PunchList> {
		public int ProjectId { get; set; }

		public string Name { get; set; }

		public int? ReportOwnerId { get; set; }

		public PunchListStatus Status { get; set; }

		public int OwnedByUserId { get; set; }

		public int CreatedByUserId { get; set; }

		public string WBSItems { get; set; }

		public string Companies { get; set; }

		public DateTimeOffset CreatedAt { get; set; }

		public DateTimeOffset ClientCreatedAt { get; set; }

		public int? ReportId { get; set; }

		public DbPunchList() { }

		public DbPunchList(PunchList punchList) : base(punchList) { }

		protected override void InternalInitFromEntity(PunchList punchList) {
			ProjectId = punchList.ProjectId;

			Name = punchList.Name;

			ReportOwnerId = punchList.ReportOwnerId;

			Status = punchList.Status;

			OwnedByUserId = punchList.OwnedByUserId;

			CreatedByUserId = punchList.CreatedByUserId;

			WBSItems = punchList.WBSItems;

			Companies = punchList.Companies;

			CreatedAt = punchList.CreatedAt;

			ClientCreatedAt = punchList.ClientCreatedAt;

			ReportId = punchList.ReportId;
		}

		public override BaseJsonSerializer<PunchList> GetSerializer() {
			return PunchListJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591
