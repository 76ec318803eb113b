using SQLite.Net.Attributes;

namespace VelteVik.Data.Storage.DbModel {
    /// <summary>
    /// Stores a transaction as compressed JSON keyed by its Id. GetTransaction reverses the
    /// compression and deserialization to rebuild the transaction.
    /// </summary>
    public class DbTransactionPayload {
        [PrimaryKey]
        public int Id { get; set; }
        /// <summary>
        /// Raises the column limit so that large compressed payloads fit.
        /// </summary>
        [MaxLength(1000000000)]
        public byte[] CompressedJson { get; set; }
        public DbTransactionPayload() { }
        public DbTransactionPayload(Api.Transaction transaction) {
            Id = transaction.Id;
            CompressedJson = Api.TransactionJsonSerializer.Instance.SerializeAndCompress(transaction);
        }

        public Api.Transaction GetTransaction() {
            return Api.TransactionJsonSerializer.Instance.DecompressAndDeserialize(CompressedJson);
        }
    }
}
