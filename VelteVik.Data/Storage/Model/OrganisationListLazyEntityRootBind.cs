/*
 * Copies OrganisationList property values into an existing OrganisationList, either from another
 * list or from a DbOrganisationList row. The row-based copy touches only identity, deletion, name,
 * type and transaction properties, so the list's contents and display settings come only from the
 * model-to-model copy.
 */
namespace VelteVik.Data.Storage.Model
{
    using System;
    using VelteVik.Data.Storage.DbModel;

    public class OrganisationListLazyEntityRootBind : LazyEntityRootBindBase<OrganisationList, DbOrganisationList>
    {
        public static OrganisationListLazyEntityRootBind Instance { get; } = new OrganisationListLazyEntityRootBind();

        /// <summary>
        /// Assigns each listed property from source to target. A null argument throws at the first
        /// line, and if Fields, Items, TitleFields and SubtitleFields are reference types, both
        /// objects share them afterwards.
        /// </summary>
        public override void BindToSelf(OrganisationList target, OrganisationList source)
        {
            target.ApplyVersion = source.ApplyVersion;
            target.CreatedAt = source.CreatedAt;
            target.Fields = source.Fields;
            target.Guid = source.Guid;
            target.Id = source.Id;
            target.IsDeleted = source.IsDeleted;
            target.Items = source.Items;
            target.Locked = source.Locked;
            target.LockVersion = source.LockVersion;
            target.Name = source.Name;
            target.SubtitleFields = source.SubtitleFields;
            target.TitleFields = source.TitleFields;
            target.TransactionIds = source.TransactionIds;
            target.Type = source.Type;
            target.UnsubmittedId = source.UnsubmittedId;
            target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
            target.UpdatedAt = source.UpdatedAt;
            target.Uuid = source.Uuid;
            target.Version = source.Version;
        }

        /// <summary>
        /// Fills the model from the DbOrganisationList row. ApplyVersion, CreatedAt, Fields, Items,
        /// Locked, SubtitleFields, TitleFields, UpdatedAt, Uuid and Version are not assigned, so
        /// the target keeps its existing values for all of them.
        /// </summary>
        public override void BindToDbEntity(OrganisationList target, DbOrganisationList source)
        {
            target.Guid = source.Guid;
            target.Id = source.Id;
            target.IsDeleted = source.IsDeleted;
            target.LockVersion = source.LockVersion;
            target.Name = source.Name;
            target.TransactionIds = source.TransactionIds;
            target.Type = source.Type;
            target.UnsubmittedId = source.UnsubmittedId;
            target.UnsubmittedTransactionIds = source.UnsubmittedTransactionIds;
        }
    }
}
