/*
 * Defines the transaction list payload and the transaction records it carries, with
 * Newtonsoft.Json attributes setting the snake_case keys. The committed and submitted JSON bodies
 * are held compressed in private byte arrays and expanded on every read. The public properties
 * stay plain strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Api.v2;
using Newtonsoft.Json;

namespace VelteVik.Data.Api
{
    [JsonObject]
    public class Transactions
    {
        [JsonProperty("transactions")]
        public List<Transaction> All { get; set; }
        [JsonProperty("meta")]
        public TransactionsMeta Meta { get; set; }
    }

    [JsonObject]
    public class TransactionsMeta
    {
        [JsonProperty("count")]
        public int Count { get; set; }
    }

    [JsonObject]
    public class Transaction
    {
        /// <summary>
        /// Backing store for Committed, which keeps only the compressed bytes.
        /// </summary>
        private byte[] _compressedCommitted;

        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("committed")]
        public string Committed
        {
            get { return _compressedCommitted.Decompress(); }
            // Compresses the new text and records whether it is exactly the empty object "{}". Any
            // other spelling, such as "{ }", leaves CommittedIsEmpty false.
            set
            {
                _compressedCommitted = value.Compress();
                CommittedIsEmpty = value == "{}";
            }
        }
        [JsonIgnore]
        public bool CommittedIsEmpty { get; set; }
        [JsonProperty("created_at")]
        public DateTimeOffset CreatedAt { get; set; }
        [JsonProperty("error_code")]
        public int ErrorCode { get; set; }
        [JsonProperty("error")]
        public string ErrorMessage { get; set; }
        [JsonProperty("news_feed_message")]
        public string NewsFeedMessage { get; set; }
        [JsonProperty("status")]
        public TransactionStatus Status { get; set; }
        [JsonProperty("submitted_from_device")]
        public string SubmittedFromDevice { get; set; }
        [JsonProperty("submitter_transaction_id")]
        public int SubmitterTransactionId { get; set; }
        [JsonProperty("transaction_type")]
        public TransactionType TransactionType { get; set; }
        [JsonProperty("updated_at")]
        public DateTimeOffset UpdatedAt { get; set; }
        [JsonProperty("user_id")]
        public int UserId { get; set; }
        [JsonProperty("project_id")]
        public int? ProjectId { get; set; }
        [JsonProperty("core")]
        public bool IsCore { get; set; }

        [JsonProperty("client_ip_address")]
        public string ClientIpAddress { get; set; }
        [JsonProperty("client_platform_info")]
        public string ClientPlatformInfo { get; set; }

        [JsonProperty("error_info"), JsonConverter(typeof(RawJsonConverter))]
        public string ErrorInfo { get; set; }

        [JsonProperty("location")]
        public VelteVik.Data.Storage.JsonValues.GeolocationValue TransactionLocation { get; set; }

        [JsonIgnore]
        public bool IsServerTransaction
        {
            // A positive Id counts as assigned by the server, while 0 or a negative Id does not.
            get { return Id > 0; }
        }

        /// <summary>
        /// Returns true when TransactionType matches any listed type. Calling it with no types
        /// returns false.
        /// </summary>
        public bool IsType(params TransactionType[] types)
        {
            return types.Contains(TransactionType);
        }
    }

    /// <summary>
    /// Extends Transaction with the submitted JSON body, the attachments, links to earlier
    /// transactions, and the results of sending it.
    /// </summary>
    public class UnsubmittedTransaction : Transaction
    {
        private byte[] _submitted;

        [JsonProperty("submitted"), JsonConverter(typeof(RawJsonConverter))]
        public string Submitted
        {
            get { return _submitted.Decompress(); }
            set
            {
                _submitted = value.Compress();
            }
        }

        /// <summary>
        /// Holds the Base64 of the compressed bytes, not of the JSON text. Convert.ToBase64String
        /// throws if Submitted was never set.
        /// </summary>
        [JsonIgnore]
        public string CompressedSubmitted64 => Convert.ToBase64String(_submitted);

        /// <summary>
        /// Built from Attachments each time it is read. It is null when Attachments is null, and
        /// changes made to the returned list are not kept.
        /// </summary>
        [JsonProperty("attachment_names")]
        public List<string> AttachmentNames => Attachments?.Select(item => item.AttachmentName).ToList();

        public List<Attachment> Attachments { get; set; }

        public List<int> PreviousTransactionIds { get; set; }
        public List<int> PreviousUnsubmittedTransactionIds { get; set; }

        public bool Commiting { get; set; }
        public int? ServerTransactionId { get; set; }

        public bool Handled { get; set; }


        public ErrorResponse ErrorResponse { get; set; }
        public TransactionCreateResult TransactionResult { get; set; }
    }
}
