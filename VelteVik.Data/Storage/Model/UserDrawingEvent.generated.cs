/*
 * Entity recording a user id, drawing id, event type, app name and time, serialized to JSON under
 * snake_case names and loaded lazily through a shared binder.
 */
using System;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Common;
using VelteVik.Data.Extensions;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
	public class UserDrawingEvent : LazyEntityRoot<global::VelteVik.Data.Storage.Model.UserDrawingEvent, VelteVik.Data.Storage.DbModel.DbUserDrawingEvent>
	{
		[JsonIgnore]
		public override int LockVersion {
			get {
				return -1;
			}
			set {
			}
		}
		[JsonProperty("user_id")]
		public Int32 UserId { get; set; }
		[JsonProperty("drawing_id")]
		public Int32 DrawingId { get; set; }
		[JsonProperty("event_type")]
		public UserDrawingEventType EventType { get; set; }
		[JsonProperty("opened_in_app")]
		public String OpenedInApp { get; set; }
		[JsonProperty("occurred_at"), JsonConverter(typeof(VelteVik.Common.TIsoDateTimeConverter))]
		public DateTimeOffset OccurredAt { get; set; }

		public override EntityRootTypeCode GetTypeCode ()
		{
			return EntityRootTypeCode.UserDrawingEvent;
		}

		protected override LazyEntityRootBindBase<global::VelteVik.Data.Storage.Model.UserDrawingEvent, VelteVik.Data.Storage.DbModel.DbUserDrawingEvent> GetLazyEntityRootBinder ()
		{
			// Every instance shares the binder's single Instance.
			return VelteVik.Data.Storage.Model.UserDrawingEventLazyEntityRootBind.Instance;
		}
	}
}
