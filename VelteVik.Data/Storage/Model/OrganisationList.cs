/*
 * Describes an organisation-wide list, with its field definitions and items, that is loaded lazily
 * through its binder. OrganisationListItemsSubmittedTransactionConverter writes the items into
 * submitted transactions and picks its JSON shape from Version. Entries in the Items and Fields
 * containers need no deletion key.
 */
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
using SQLite.Net.Attributes;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
    public class OrganisationList
        : LazyEntityRoot<OrganisationList, DbOrganisationList>
        , IListEntity<OrganisationListItem>
    {

        [JsonProperty("title_fields")]
        [ServerManaged]
        public List<Guid> TitleFields { get; set; } = new List<Guid>();

        [JsonProperty("subtitle_fields")]
        [ServerManaged]
        public List<Guid> SubtitleFields { get; set; } = new List<Guid>();

        [JsonAlwaysEmit]
        [JsonIgnoreNull]
        [JsonProperty("uuid")]
        public Guid Uuid { get; set; }

        [JsonProperty("list_type")]
        public OrganisationListType Type { get; set; }

        /// <summary>
        /// At 2 or above, the item converter writes uuid-keyed create, update and delete objects;
        /// below 2 it uses the base converter and bare values.
        /// </summary>
        [JsonProperty("list_version")]
        public int Version { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("list_locked")]
        public bool Locked { get; set; }

        [JsonProperty("organisation_list_fields")]
        [ServerManaged]
        public EntityContainer<OrganisationListField> Fields { get; set; } = new EntityContainer<OrganisationListField>();

        [JsonProperty("organisation_list_items")]
        [JsonSubmittedTransactionConverter(typeof(OrganisationListItemsSubmittedTransactionConverter))]
        public EntityContainer<OrganisationListItem> Items { get; set; } = new EntityContainer<OrganisationListItem>();

        public override EntityRootTypeCode GetTypeCode() => EntityRootTypeCode.OrganisationList;

        /// <summary>
        /// The containers are compared by reference, so only this instance's own Items and Fields
        /// are exempt; any other container follows the base rule.
        /// </summary>
        public override bool RequiresDeletionKeyFor(IEntityContainer container)
        {
            if (ReferenceEquals(container, this.Items) || ReferenceEquals(container, this.Fields))
            {
                return false;
            }
            return base.RequiresDeletionKeyFor(container);
        }

        protected override LazyEntityRootBindBase<OrganisationList, DbOrganisationList> GetLazyEntityRootBinder()
        {
            return OrganisationListLazyEntityRootBind.Instance;
        }
    }
}
