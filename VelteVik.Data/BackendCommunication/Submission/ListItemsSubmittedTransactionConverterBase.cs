/*
 * Builds the JSON for one list-item operation in a submitted transaction, sent under the
 * "item_operations" property. Each Write method opens an object, sets "type" to "create", "delete"
 * or "update", and wraps the item that a subclass's WriteListItem writes in one array per side.
 * Create gives {"type":"create","with":[new]}, delete gives {"type":"delete","where":[old]}, and
 * update gives {"type":"update","from":[old],"to":[new]}.
 */
using Newtonsoft.Json;
using VelteVik.Data.Storage.Model;

namespace VelteVik.Data.BackendCommunication.Submission
{
  public abstract class ListItemsSubmittedTransactionConverterBase :
    IJsonSubmittedTransactionConverter
  {
    public string JsonPropertyName => "item_operations";
    public virtual void WriteCreateJson(
      JsonTextWriter jsonWriter,
      Entity parent,
      Entity @new)
    {
      jsonWriter.WriteStartObject();
      jsonWriter.WritePropertyName("type");
      jsonWriter.WriteValue("create");
      jsonWriter.WritePropertyName("with");
      jsonWriter.WriteStartArray();
      WriteListItem(jsonWriter, parent, @new);
      jsonWriter.WriteEndArray();
      jsonWriter.WriteEndObject();
    }
    public virtual void WriteDeleteJson(
      JsonTextWriter jsonWriter,
      Entity parent,
      Entity old)
    {
      jsonWriter.WriteStartObject();
      jsonWriter.WritePropertyName("type");
      jsonWriter.WriteValue("delete");
      jsonWriter.WritePropertyName("where");
      jsonWriter.WriteStartArray();
      WriteListItem(jsonWriter, parent, old);
      jsonWriter.WriteEndArray();
      jsonWriter.WriteEndObject();
    }
    public virtual void WriteUpdateJson(
      JsonTextWriter jsonWriter,
      Entity parent,
      Entity old,
      Entity @new)
    {
      jsonWriter.WriteStartObject();
      jsonWriter.WritePropertyName("type");
      jsonWriter.WriteValue("update");
      jsonWriter.WritePropertyName("from");
      jsonWriter.WriteStartArray();
      WriteListItem(jsonWriter, parent, old);
      jsonWriter.WriteEndArray();
      jsonWriter.WritePropertyName("to");
      jsonWriter.WriteStartArray();
      WriteListItem(jsonWriter, parent, @new);
      jsonWriter.WriteEndArray();
      jsonWriter.WriteEndObject();
    }
    /// <summary>
    /// Called while the writer is inside an open array, so an implementation writes only the item's
    /// content and leaves the array and object for the caller to close. The parent is passed
    /// through unchanged from the Write method.
    /// </summary>
    protected abstract void WriteListItem(
      JsonTextWriter jsonWriter,
      Entity parent,
      Entity entity);
  }
}
