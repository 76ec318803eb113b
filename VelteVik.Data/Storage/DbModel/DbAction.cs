/*
 * Flattens an ApeAction into a SQLite row: the base DbEntity keeps the whole action as compressed
 * JSON, and this class copies chosen fields into their own columns beside it. Building from an
 * action runs the base InitFromEntity, which sets the shared columns and then calls
 * InternalInitFromEntity here. GetEntity later rebuilds the action from the JSON through
 * GetSerializer, not from these columns.
 */
using System;

using VelteVik.Data.Storage.Model;

using SQLite.Net.Attributes;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbAction : DbEntity<ApeAction> {
		public int ProjectId { get; set; }

		public int TemplateId { get; set; }

		public int? SequenceNumber { get; set; }

		public string Name { get; set; }

		public int? WbsItemId { get; set; }
		public string WbsItemNumber { get; set; }
		public int? WbsProjectId { get; set; }
		public string WbsItemDescription { get; set; }

		public DateTime DateRaised { get; set; }

		public ApeActionStatus Status { get; set; }

		public int OwnedByUserId { get; set; }

		public int CreatedByUserId { get; set; }

		public int? CompanyId { get; set; }

		public string ActionType { get; set; }

		public string Description { get; set; }

		public DateTimeOffset ClientCreatedAt { get; set; }

		public string CustomFilterValuesJson { get; set; }

		public DbAction() { }

		public DbAction(ApeAction action) : base(action) { }

		protected override void InternalInitFromEntity(ApeAction action) {
			SequenceNumber = action.SequenceNumber;

			Name = action.Name;

			Status = action.Status;

			ProjectId = action.ProjectId;

			TemplateId = action.TemplateId;

			OwnedByUserId = action.OwnedByUserId;

			CreatedByUserId = action.CreatedByUserId;

			WbsItemId = action.WbsItemId;

			WbsItemNumber = action.WbsItemNumber;

			WbsProjectId = action.WbsProjectId;

			WbsItemDescription = action.WbsItemDescription;

			DateRaised = action.DateRaised;

			// The explicit cast turns the action's CompanyId into the nullable int this column
			// holds.
			CompanyId = (int?)action.CompanyId;

			ActionType = action.ActionType;

			Description = action.Description;

			ClientCreatedAt = action.ClientCreatedAt;

			CustomFilterValuesJson = action.CustomFilterValuesJson;
		}

		/// <summary>
		/// The same serializer instance compresses the action in InitFromEntity and rebuilds it in
		/// GetEntity.
		/// </summary>
		public override BaseJsonSerializer<ApeAction> GetSerializer() {
			return ApeActionJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591
