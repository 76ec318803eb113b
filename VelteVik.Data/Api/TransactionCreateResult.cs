/*
 * Maps the JSON returned after a transaction is created: its status, its server id, the device,
 * and the submitter's own transaction id.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Api
{
    public class TransactionCreateResult
    {
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("submitted_from_device")]
        public string SubmittedFromDevice { get; set; }
        [JsonProperty("submitter_transaction_id")]
        public int SubmitterTransactionId { get; set; }
    }
}
