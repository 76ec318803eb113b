/*
 * Copies UserDrawingEvent state from another instance or from a DbUserDrawingEvent row through one
 * shared binder.
 */
using System;
using System.Collections.Concurrent;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
namespace VelteVik.Data.Storage.Model
{
	public class UserDrawingEventLazyEntityRootBind : LazyEntityRootBindBase<UserDrawingEvent, DbUserDrawingEvent>
	{
		public static UserDrawingEventLazyEntityRootBind Instance { get; } = new UserDrawingEventLazyEntityRootBind();
		
		/// <summary>
		/// Plain assignment, so reference-typed members such as the id lists are shared, not
		/// copied, between the two events.
		/// </summary>
		public override void BindToSelf(UserDrawingEvent target, UserDrawingEvent source)
		{
			target.ApplyVersion = source.ApplyVersion;
			target.CreatedAt = source.CreatedAt;
			target.DrawingId = source.DrawingId;
			target.EventType = source.EventType;
			target.Guid = source.Guid;
			target.Id = source.Id;
			target.IsDeleted = source.IsDeleted;
			target.LockVersion = source.LockVersion;
			target.OccurredAt = source.OccurredAt;
			target.OpenedInApp = source.OpenedInApp;
			target.TransactionIds = source.TransactionIds;
			target.UnsubmittedId = source.UnsubmittedId;
			target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
			target.UpdatedAt = source.UpdatedAt;
			target.UserId = source.UserId;
		}

		/// <summary>
		/// EventType, OccurredAt, OpenedInApp, CreatedAt, UpdatedAt and ApplyVersion are not taken
		/// from the row and keep the values the target already has.
		/// </summary>
		public override void BindToDbEntity(UserDrawingEvent target, DbUserDrawingEvent source)
		{
			target.DrawingId = source.DrawingId;
			target.Guid = source.Guid;
			target.Id = source.Id;
			target.IsDeleted = source.IsDeleted;
			target.LockVersion = source.LockVersion;
			target.TransactionIds = source.TransactionIds;
			target.UnsubmittedId = source.UnsubmittedId;
			target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
			target.UserId = source.UserId;
		}
	}
}
