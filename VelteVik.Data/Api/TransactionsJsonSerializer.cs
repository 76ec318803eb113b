/*
 * Reads and writes the transactions list wrapper. Each element goes to
 * TransactionJsonSerializer.Instance and the meta object goes to
 * TransactionsMetaJsonSerializer.Instance.
 */
using System.Collections.Generic;
using System.Linq;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace VelteVik.Data.Api
{
    public class TransactionsJsonSerializer : BaseJsonSerializer<Transactions>
    {
        /// <summary>
        /// A null list or meta is left out rather than written as null.
        /// </summary>
        public override void SerializeToWriter(JsonWriter writer, Transactions @object)
        {
            writer.WriteStartObject();
            if (@object.All != null)
            {
                writer.WritePropertyName("transactions");
                SerializeContainerToWriter(writer, @object.All, (writer2, item) => { TransactionJsonSerializer.Instance.SerializeToWriter(writer2, item); });
            }
            if (@object.Meta != null)
            {
                writer.WritePropertyName("meta");
                TransactionsMetaJsonSerializer.Instance.SerializeToWriter(writer, @object.Meta);
            }
            writer.WriteEndObject();
        }

        protected override void HandleProperty(Transactions target, JsonReader reader, string propertyName)
        {

            switch (propertyName)
            {
                case "transactions":
                    // An existing list is kept, so a repeated transactions key adds to the earlier
                    // entries instead of replacing them.
                    target.All = target.All ?? new List<Transaction>();
                    // Each element that HandleContainer delivers is deserialized as a Transaction
                    // and added in order.
                    HandleContainer(reader, (readerState) => { target.All.Add(TransactionJsonSerializer.Instance.Deserialize(readerState)); });
                    break;
                case "meta":
                    target.Meta = TransactionsMetaJsonSerializer.Instance.Deserialize(reader);
                    reader.Read();
                    break;
                default:
                    // Unknown keys are passed over with a single Read.
                    reader.Read();
                    return;
            }
        }

        public static TransactionsJsonSerializer Instance { get; } = new TransactionsJsonSerializer();
    }
}
