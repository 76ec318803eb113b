/*
 * Stores a DrawingAnnotation as a SQLite row, copying its drawing id, name, owner and client
 * creation time into columns while the base DbEntity keeps the full annotation as compressed JSON.
 * InternalInitFromEntity runs at the end of the base InitFromEntity.
 */
using System;

using VelteVik.Data.Storage.Model;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbDrawingAnnotation : DbEntity<DrawingAnnotation> {
		public int DrawingId { get; set; }
		public string Name { get; set; }
		public int OwnerId { get; set; }
		public DateTimeOffset ClientCreatedAt { get; set; }

		public DbDrawingAnnotation() { }

		public DbDrawingAnnotation(DrawingAnnotation drawingAnnotation) : base(drawingAnnotation) { }

		protected override void InternalInitFromEntity(DrawingAnnotation drawingAnnotation) {
			DrawingId = drawingAnnotation.DrawingId;

			Name = drawingAnnotation.Name;

			OwnerId = drawingAnnotation.OwnerId;

			ClientCreatedAt = drawingAnnotation.ClientCreatedAt;
		}

		public override BaseJsonSerializer<DrawingAnnotation> GetSerializer() {
			return DrawingAnnotationJsonSerializer.Instance;
		}
	}
}
#pragma warning restore 1591
