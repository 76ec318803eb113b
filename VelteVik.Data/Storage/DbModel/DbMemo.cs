/*
 * Stores a Memo as a SQLite row: the base DbEntity keeps the full memo as compressed JSON, and
 * this class copies its type, recipient email, status, RfiResponseStatus, project, template, WBS
 * item and ownership values into separate columns. Constructing from a Memo runs the base
 * InitFromEntity, which fills the shared columns and then calls InternalInitFromEntity here.
 * GetEntity restores the memo from the JSON via MemoJsonSerializer.
 */
using System;

using VelteVik.Data.Storage.Model;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbMemo : DbEntity<Memo> {
		public int ProjectId { get; set; }

		public int TemplateId { get; set; }

		public string Type { get; set; }

		public string RecipientEmail { get; set; }

		public int? SequenceNumber { get; set; }

		public string Name { get; set; }

		public int? WbsItemId { get; set; }
		public string WbsItemNumber { get; set; }
		public int? WbsProjectId { get; set; }
		public string WbsItemDescription { get; set; }

		public DateTime DateRaised { get; set; }

		public MemoStatus Status { get; set; }

		public MemoRequestForInformationResponseStatus RfiResponseStatus { get; set; }

		public int OwnedByUserId { get; set; }

		public int CreatedByUserId { get; set; }

		public DateTimeOffset ClientCreatedAt { get; set; }

		public string CustomFilterValuesJson { get; set; }

		public DbMemo() { }

		public DbMemo(Memo memo) : base(memo) { }

		/// <summary>
		/// Each value is a plain assignment with no conversion, so the columns mirror the memo
		/// exactly as given.
		/// </summary>
		protected override void InternalInitFromEntity(Memo memo) {
			SequenceNumber = memo.SequenceNumber;

			Name = memo.Name;

			Type = memo.Type;

			RecipientEmail = memo.RecipientEmail;

			Status = memo.Status;

			RfiResponseStatus = memo.RfiResponseStatus;

			ProjectId = memo.ProjectId;

			TemplateId = memo.TemplateId;

			OwnedByUserId = memo.OwnedByUserId;

			CreatedByUserId = memo.CreatedByUserId;

			WbsItemId = memo.WbsItemId;

			WbsItemNumber = memo.WbsItemNumber;

			WbsProjectId = memo.WbsProjectId;

			WbsItemDescription = memo.WbsItemDescription;

			DateRaised = memo.DateRaised;

			ClientCreatedAt = memo.ClientCreatedAt;

			CustomFilterValuesJson = memo.CustomFilterValuesJson;
		}

		public override BaseJsonSerializer<Memo> GetSerializer() {
			return MemoJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591
