/*
 * Copies PunchList state either from another PunchList or from a DbPunchList row, through one
 * shared instance. BindToSelf carries over every mapped property plus the derived WBSItems and
 * Companies strings, while BindToDbEntity sets a smaller subset.
 */
using System;
using System.Collections.Concurrent;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
namespace VelteVik.Data.Storage.Model
{
	public class PunchListLazyEntityRootBind : LazyEntityRootBindBase<PunchList, DbPunchList>
	{
		public static PunchListLazyEntityRootBind Instance { get; } = new PunchListLazyEntityRootBind();
		
		/// <summary>
		/// Plain assignment, so reference-typed members such as Items and the id lists end up
		/// shared between source and target rather than copied.
		/// </summary>
		public override void BindToSelf(PunchList target, PunchList source)
		{
			target.ApplyVersion = source.ApplyVersion;
			target.ChangeLogDescription = source.ChangeLogDescription;
			target.ClientCreatedAt = source.ClientCreatedAt;
			target.ClientUpdatedAt = source.ClientUpdatedAt;
			// Companies and WBSItems are copied as stored, not rebuilt from FilterDetails.
			target.Companies = source.Companies;
			target.CreatedAt = source.CreatedAt;
			target.CreatedByUserId = source.CreatedByUserId;
			target.DefectsChangeLogDescription = source.DefectsChangeLogDescription;
			target.FilterDetails = source.FilterDetails;
			target.Filters = source.Filters;
			target.Guid = source.Guid;
			target.Id = source.Id;
			target.IsDeleted = source.IsDeleted;
			target.Items = source.Items;
			target.LockVersion = source.LockVersion;
			target.Name = source.Name;
			target.OwnedByUserId = source.OwnedByUserId;
			target.ProjectId = source.ProjectId;
			target.ReportId = source.ReportId;
			target.ReportOwnerId = source.ReportOwnerId;
			target.Status = source.Status;
			target.TransactionIds = source.TransactionIds;
			target.UnsubmittedId = source.UnsubmittedId;
			target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
			target.UpdatedAt = source.UpdatedAt;
			target.WBSItems = source.WBSItems;
		}

		/// <summary>
		/// Filters, FilterDetails, Items, both change log descriptions, ClientUpdatedAt, UpdatedAt
		/// and ApplyVersion are not assigned here and keep whatever the target already held.
		/// WBSItems and Companies come from the row instead of being recomputed.
		/// </summary>
		public override void BindToDbEntity(PunchList target, DbPunchList source)
		{
			target.ClientCreatedAt = source.ClientCreatedAt;
			target.Companies = source.Companies;
			target.CreatedAt = source.CreatedAt;
			target.CreatedByUserId = source.CreatedByUserId;
			target.Guid = source.Guid;
			target.Id = source.Id;
			target.IsDeleted = source.IsDeleted;
			target.LockVersion = source.LockVersion;
			target.Name = source.Name;
			target.OwnedByUserId = source.OwnedByUserId;
			target.ProjectId = source.ProjectId;
			target.ReportId = source.ReportId;
			target.ReportOwnerId = source.ReportOwnerId;
			target.Status = source.Status;
			target.TransactionIds = source.TransactionIds;
			target.UnsubmittedId = source.UnsubmittedId;
			target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
			target.WBSItems = source.WBSItems;
		}
	}
}
