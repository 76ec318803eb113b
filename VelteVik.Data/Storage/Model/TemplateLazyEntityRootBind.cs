/*
 * Copies Template state between instances and from DbTemplate rows, using a single shared
 * instance. BindToSelf assigns the full set of mapped members, while BindToDbEntity sets only a
 * subset of them.
 */
using System;
using System.Collections.Concurrent;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
namespace VelteVik.Data.Storage.Model
{
	public class TemplateLazyEntityRootBind : LazyEntityRootBindBase<Template, DbTemplate>
	{
		public static TemplateLazyEntityRootBind Instance { get; } = new TemplateLazyEntityRootBind();
		
		/// <summary>
		/// Assignment only, so the Capabilities list and the CellDependencies dictionary end up
		/// shared by both templates rather than copied.
		/// </summary>
		public override void BindToSelf(Template target, Template source)
		{
			// ApplyVersion is copied along with the data, which BindToDbEntity does not do.
			target.ApplyVersion = source.ApplyVersion;
			target.Capabilities = source.Capabilities;
			target.CellDependencies = source.CellDependencies;
			target.CreatedAt = source.CreatedAt;
			target.DraftTemplateId = source.DraftTemplateId;
			target.FormImagesDisabled = source.FormImagesDisabled;
			target.Guid = source.Guid;
			target.Id = source.Id;
			target.IsActive = source.IsActive;
			target.IsDeleted = source.IsDeleted;
			target.LockByApproval = source.LockByApproval;
			target.LockVersion = source.LockVersion;
			target.Name = source.Name;
			target.PreventDuplication = source.PreventDuplication;
			target.PublishedVersion = source.PublishedVersion;
			target.ReportingFields = source.ReportingFields;
			target.Sections = source.Sections;
			target.TemplateFile = source.TemplateFile;
			target.TemplateType = source.TemplateType;
			target.TransactionIds = source.TransactionIds;
			target.Type = source.Type;
			target.UnsubmittedId = source.UnsubmittedId;
			target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
			target.UpdatedAt = source.UpdatedAt;
			target.Version = source.Version;
		}

		/// <summary>
		/// Sections, ReportingFields, Capabilities, CellDependencies, TemplateFile, Version,
		/// LockByApproval, PreventDuplication, FormImagesDisabled, CreatedAt, UpdatedAt and
		/// ApplyVersion are not set from the row and keep the target's current values.
		/// </summary>
		public override void BindToDbEntity(Template target, DbTemplate source)
		{
			target.DraftTemplateId = source.DraftTemplateId;
			target.Guid = source.Guid;
			target.Id = source.Id;
			target.IsActive = source.IsActive;
			target.IsDeleted = source.IsDeleted;
			target.LockVersion = source.LockVersion;
			target.Name = source.Name;
			target.PublishedVersion = source.PublishedVersion;
			target.TemplateType = source.TemplateType;
			target.TransactionIds = source.TransactionIds;
			target.Type = source.Type;
			target.UnsubmittedId = source.UnsubmittedId;
			target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
		}
	}
}
