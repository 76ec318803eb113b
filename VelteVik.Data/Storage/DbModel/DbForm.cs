/*
 * Stores a Form as a SQLite row: the base DbEntity keeps the full form as compressed JSON, and
 * this class copies its project, template, sequence, WBS item, status, ownership, approval and
 * custom filter values into columns of their own. The Form constructor runs the base
 * InitFromEntity, which fills the shared columns before calling InternalInitFromEntity here.
 * GetEntity rebuilds the form from the JSON through FormJsonSerializer.
 */
using System;

using VelteVik.Data.Storage.Model;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbForm : DbEntity<Form> {
		public int ProjectId { get; set; }

		public int TemplateId { get; set; }

		public int? SequenceNumber { get; set; }

		public string Name { get; set; }

		public int? WbsItemId { get; set; }
		public string WbsItemNumber { get; set; }
		public int? WbsProjectId { get; set; }
		public string WbsItemDescription { get; set; }

		public DateTime DateRaised { get; set; }

		public FormStatus Status { get; set; }

		public int OwnedByUserId { get; set; }

		public int CreatedByUserId { get; set; }

		public DateTimeOffset ClientCreatedAt { get; set; }

		public string ApprovalStatus { get; set; }

		public int? ApprovalApproverUserId { get; set; }

		public int? ApprovalRequesterUserId { get; set; }

		public string CustomFilterValuesJson { get; set; }

		public DbForm() { }

		public DbForm(Form form) : base(form) { }

		/// <summary>
		/// Nullable source values such as SequenceNumber and the approval user ids are copied as
		/// null, not replaced with zero.
		/// </summary>
		protected override void InternalInitFromEntity(Form form) {
			SequenceNumber = form.SequenceNumber;

			Name = form.Name;

			Status = form.Status;

			ProjectId = form.ProjectId;

			TemplateId = form.TemplateId;

			OwnedByUserId = form.OwnedByUserId;

			CreatedByUserId = form.CreatedByUserId;

			WbsItemId = form.WbsItemId;

			WbsItemNumber = form.WbsItemNumber;

			WbsProjectId = form.WbsProjectId;

			WbsItemDescription = form.WbsItemDescription;

			DateRaised = form.DateRaised;

			ClientCreatedAt = form.ClientCreatedAt;

			ApprovalStatus = form.ApprovalStatus;

			ApprovalApproverUserId = form.ApprovalApproverUserId;

			ApprovalRequesterUserId = form.ApprovalRequesterUserId;

			CustomFilterValuesJson = form.CustomFilterValuesJson;
		}

		public override BaseJsonSerializer<Form> GetSerializer() {
			return FormJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591
