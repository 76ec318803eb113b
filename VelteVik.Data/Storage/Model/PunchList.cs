/*
 * PunchList is a lazily bound entity root whose properties map to JSON keys through attributes.
 * PunchListLazyEntityRootBind copies its values between instances and from DbPunchList rows. After
 * a transaction is applied, it rebuilds the WBSItems and Companies strings from FilterDetails, so
 * those two follow the filter details present at that point.
 */
using System;
using System.Collections.Generic;
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class PunchList : LazyEntityRoot<PunchList, DbPunchList>, IHandleTransactionApplied
    {
        [JsonAlwaysEmit]
        [JsonProperty("project_id")]
        public int ProjectId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("status")]
        public PunchListStatus Status { get; set; }

        [JsonProperty("report_id")]
        public int? ReportId { get; set; }

        /// <summary>
        /// The JSON key owner_id feeds ReportOwnerId, so the key and property names differ.
        /// </summary>
        [JsonProperty("owner_id")]
        public int? ReportOwnerId { get; set; }

        [JsonProperty("owned_by_user_id")]
        public int OwnedByUserId { get; set; }

        [ServerManaged]
        [JsonProperty("created_by_user_id")]
        public int CreatedByUserId { get; set; }

        /// <summary>
        /// Client timestamps pass through TIsoDateTimeConverter, the same converter the
        /// hand-written serializers use for dates.
        /// </summary>
        [JsonProperty("client_created_at")]
        [JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset ClientCreatedAt { get; set; }

        [JsonProperty("client_updated_at")]
        [JsonConverter(typeof(TIsoDateTimeConverter))]
        public DateTimeOffset ClientUpdatedAt { get; set; }

        [JsonProperty("change_log_description")]
        public string ChangeLogDescription { get; set; }

        [JsonProperty("defects_change_log_description")]
        public string DefectsChangeLogDescription { get; set; }

        [JsonProperty("filters")]
        [JsonConverter(typeof(ObjectJsonConverter))]
        public PunchListFilter Filters { get; set; }

        /// <summary>
        /// FilterDetails uses StringToObjectJsonConverter while Filters uses ObjectJsonConverter,
        /// so the two are read and written through different converters.
        /// </summary>
        [JsonProperty("filter_details")]
        [JsonConverter(typeof(StringToObjectJsonConverter))]
        public PunchListFilterDetails FilterDetails { get; set; }

        [ServerManaged]
        [JsonProperty("items_as_json")]
        [JsonConverter(typeof(StringToObjectJsonConverter))]
        public List<PunchListItem> Items { get; set; }

        /// <summary>
        /// Gets or sets the WBS item names of <see cref="FilterDetails"/>, joined with <see cref="ApeConstants.RecordSeparator"/>.
        /// </summary>
        [ServerManaged]
        public string WBSItems { get; set; }

        /// <summary>
        /// Gets or sets the company names of <see cref="FilterDetails"/>, joined with <see cref="ApeConstants.RecordSeparator"/>.
        /// </summary>
        [ServerManaged]
        public string Companies { get; set; }

        /// <summary>
        /// Returns the fixed PunchList code for every instance.
        /// </summary>
        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.PunchList;
        }

        /// <summary>
        /// Every PunchList returns the same shared binder instance.
        /// </summary>
        protected override LazyEntityRootBindBase<PunchList, DbPunchList> GetLazyEntityRootBinder()
        {
            return PunchListLazyEntityRootBind.Instance;
        }

        /// <summary>
        /// Reachable only through the IHandleTransactionApplied interface, and the state argument
        /// is not used. When FilterDetails is null, null is passed to JoinRecords for both strings.
        /// </summary>
        void IHandleTransactionApplied.TransactionApplied(StateContainerBase state)
        {
            WBSItems = ApeConstants.JoinRecords(FilterDetails?.WbsItems);
            Companies = ApeConstants.JoinRecords(FilterDetails?.Companies);
        }
    }
}
