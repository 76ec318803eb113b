/*
 * Overrides only WriteListItem. The create, update and delete framing comes from the base
 * converter, and each item is written as its Name string.
 */
using VelteVik.Data.Storage.DbModel;
using Newtonsoft.Json;
using VelteVik.Data.BackendCommunication.Submission;

namespace VelteVik.Data.Storage.Model
{
    public class ProjectListItemsSubmittedTransactionConverter : ListItemsSubmittedTransactionConverterBase
    {
        protected override void WriteListItem(JsonTextWriter jsonWriter, Entity parent, Entity entity)
        {
            var item = entity as ProjectListItem;
            jsonWriter.WriteValue(item.Name);
        }
    }
}
