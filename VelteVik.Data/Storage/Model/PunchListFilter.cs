/*
 * Search criteria for a punch list report, sent as JSON under snake_case names. The raised-date
 * range is held as date-only strings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public class PunchListFilter
    {
        [JsonProperty("company_ids")]
        public List<int> CompanyIds { get; set; }

        [JsonProperty("date_raised_from")]
        public string DateRaisedFrom { get; set; }

        [JsonProperty("date_raised_to")]
        public string DateRaisedTo { get; set; }

        [JsonProperty("draft_template_ids")]
        public List<int> DraftTemplateIds { get; set; }

        [JsonProperty("owner_ids")]
        public List<int> OwnerIds { get; set; }

        [JsonProperty("search_text")]
        public string SearchText { get; set; }

        [JsonProperty("statuses")]
        public List<int> Statuses { get; set; }

        [JsonProperty("types")]
        public List<string> Types { get; set; }

        [JsonProperty("wbs_item_ids")]
        public List<int> WbsItemIds { get; set; }

        /// <summary>
        /// Formats each bound as year-month-day in its own offset, dropping the time and the
        /// offset. A null bound leaves that side of the range null.
        /// </summary>
        public void SetDateRange(DateTimeOffset? from, DateTimeOffset? to)
        {
            DateRaisedFrom = from?.ToString("yyyy-MM-dd");
            DateRaisedTo = to?.ToString("yyyy-MM-dd");
        }
    }
}
