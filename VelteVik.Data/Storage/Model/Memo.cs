/*
 * Models a memo form with a status, recipient details and a request-for-information response
 * state. The displayed status text comes from the RFI response state, while draft detection uses
 * Status. Rekeying resets both states. After a transaction is applied, the memo copies WBS details
 * and refreshes its custom filter values.
 */
using VelteVik.Common;
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace VelteVik.Data.Storage.Model
{
    [Display("Memo")]
    public class Memo : FormBase<Memo, DbMemo>, IHandleTransactionApplied
    {
        [JsonProperty("status")]
        public MemoStatus Status { get; set; }

        [JsonProperty("recipient_email")]
        public string RecipientEmail { get; set; }

        [JsonProperty("recipient_name")]
        public string RecipientName { get; set; }

        [JsonProperty("rfi_response_status")]
        public MemoRequestForInformationResponseStatus RfiResponseStatus { get; set; }

        [JsonIgnore]
        public override string StatusText => RfiResponseStatus.ToDisplayString();
        [JsonIgnore]
        public override bool IsDraft => this.Status == MemoStatus.Draft;

        public override EntityRootTypeCode GetTypeCode()
        {
            return EntityRootTypeCode.Memo;
        }

        protected override void ReKeyOverride()
        {
            // A rekeyed memo starts as a draft with no RFI sent; both values are set before the
            // base rekey runs.
            this.Status = MemoStatus.Draft;
            this.RfiResponseStatus = MemoRequestForInformationResponseStatus.RfiNotSent;
            base.ReKeyOverride();
        }

        protected override LazyEntityRootBindBase<Memo, DbMemo> GetLazyEntityRootBinder()
        {
            return MemoLazyEntityRootBind.Instance;
        }

        public static void ExtractEmailAndNameFromString(string value, Action<string> email, Action<string> name = null)
        {
            if (name == null)
            {
                // A no-op stands in for a missing name callback, so callers that only want the
                // email can omit it.
                name = ignore => { };
            }

            // Example: "Site Lead <lead>" splits into "Site Lead ", "lead" and "", which gives the
            // name "Site Lead" and the email "lead". The split needs both a "<" and a trailing
            // ">".
            var result = value != null && value.Contains("<") && value.Trim().EndsWith(">") ? value.Split('<', '>') : null;

            if (result != null && result.Length >= 2)
            {
                name(result[0].Trim());
                email(result[1].Trim());
                return;
            }

            // Any other input gives a null name and the trimmed whole value as the email; null
            // input gives an empty email.
            name(null);
            email((value ?? string.Empty).Trim());
        }


        void IHandleTransactionApplied.TransactionApplied(StateContainerBase state)
        {
            this.CopyWbsDetailsToForm(state);
            this.UpdateCustomFilterValues(state);
        }
    }
}
