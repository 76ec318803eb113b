/*
 * Stores a Drawing as a SQLite row: the base DbEntity keeps the whole drawing as compressed JSON,
 * and this class copies its project, naming, revision, discipline, status, upload and flag values
 * into separate columns. Constructing from a Drawing runs the base InitFromEntity, which ends by
 * calling InternalInitFromEntity here. GetEntity rebuilds the drawing from the JSON via
 * DrawingJsonSerializer, so these columns never feed back into it.
 */
using System;

using VelteVik.Data.Storage.Model;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbDrawing : DbEntity<Drawing> {
		public int ProjectId { get; set; }
		public string Name { get; set; }
		public string Number { get; set; }
		public string Revision { get; set; }
		public string Discipline { get; set; }
		public string DocumentType { get; set; }
		public string Status { get; set; }
		public int? WbsItemId { get; set; }
		public DateTimeOffset CreatedAt { get; set; }
		public int? UploadedById { get; set; }
		public bool Current { get; set; }
		public bool AutoPush { get; set; }

		public DbDrawing() { }

		public DbDrawing(Drawing drawing) : base(drawing) { }

		protected override void InternalInitFromEntity(Drawing drawing) {
			ProjectId = drawing.ProjectId;

			Name = drawing.Name;

			Number = drawing.Number;

			Revision = drawing.Revision;

			Discipline = drawing.Discipline;

			DocumentType = drawing.DocumentType;

			Status = drawing.Status;

			WbsItemId = drawing.WbsItemId;

			CreatedAt = drawing.CreatedAt;

			UploadedById = drawing.UploadedById;

			Current = drawing.Current;

			AutoPush = drawing.AutoPush;
		}

		public override BaseJsonSerializer<Drawing> GetSerializer() {
			return DrawingJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591
