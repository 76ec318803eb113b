/*
 * Writes create, update and delete JSON for an Entity under its parent; update receives both old
 * and new, and delete only old.
 */
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public interface IJsonSubmittedTransactionConverter
    {
        string JsonPropertyName { get; }
        void WriteCreateJson(JsonTextWriter jsonWriter, Entity parent, Entity @new);
        void WriteUpdateJson(JsonTextWriter jsonWriter, Entity parent, Entity old, Entity @new);
        void WriteDeleteJson(JsonTextWriter jsonWriter, Entity parent, Entity old);
    }
}
