/*
 * Database row for a UserDrawingEvent that stores the user and drawing ids as columns, so they can
 * be queried without deserializing. It supplies the shared matching serializer.
 */
using Model = VelteVik.Data.Storage.Model;

namespace VelteVik.Data.Storage.DbModel {
    public class DbUserDrawingEvent : DbEntity<Model.UserDrawingEvent>
    {
        public int UserId { get; set; }

        public int DrawingId { get; set; }

        public DbUserDrawingEvent() : base() { }

        public DbUserDrawingEvent(Model.UserDrawingEvent userDrawingEvent) : base(userDrawingEvent) { }

        protected override void InternalInitFromEntity(Model.UserDrawingEvent userDrawingEvent)
        {
            UserId = userDrawingEvent.UserId;
            DrawingId = userDrawingEvent.DrawingId;
        }
        public override Model.BaseJsonSerializer<Model.UserDrawingEvent> GetSerializer()
        {
            return Model.UserDrawingEventJsonSerializer.Instance;
        }
    }
}
