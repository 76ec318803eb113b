/*
 * Reads and writes the meta object that holds the transaction count, shared through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;

namespace VelteVik.Data.Api
{
    public class TransactionsMetaJsonSerializer : BaseJsonSerializer<TransactionsMeta>
    {
        /// <summary>
        /// Count is an int, so "count" is written for every meta object, including a count of 0.
        /// </summary>
        public override void SerializeToWriter(JsonWriter writer, TransactionsMeta @object)
        {
            writer.WriteStartObject();
            if (@object.Count != null) { writer.WritePropertyName("count"); writer.WriteValue(@object.Count); }
            writer.WriteEndObject();
        }

        protected override void HandleProperty(TransactionsMeta target, JsonReader reader, string propertyName)
        {

            switch (propertyName)
            {
                // A JSON null count becomes 0.
                case "count": target.Count = reader.ReadAsInt32().GetValueOrDefault(); break;
                default: reader.Read(); return;
            }
        }

        public static TransactionsMetaJsonSerializer Instance { get; } = new TransactionsMetaJsonSerializer();
    }
}
