/*
 * Identifies an entity by one of three integer ids; it converts implicitly from int?, takes its
 * JSON shape from EntityReferenceConverter, and compares and hashes on all three ids.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;

    [JsonConverter(typeof(EntityReferenceConverter))]
    public class EntityReference
    {
        public static implicit operator EntityReference(int? id)
        {
            return FromId(id);
        }

        public static explicit operator int?(EntityReference reference)
        {
            // A null reference yields null, and SubmitterTransactionId is never returned, even
            // when it is the only id set.
            return reference?.Id ?? reference?.UnsubmittedId;
        }

        public static EntityReference FromId(int? id)
        {
            // Values below -1 go to UnsubmittedId, and all others, including null, -1 and 0, go to
            // Id; e.g. FromId(-5) sets UnsubmittedId=-5 and FromId(7) sets Id=7.
            return id < -1 ? new EntityReference { UnsubmittedId = id } : new EntityReference { Id = id };
        }

        public int? Id { get; set; }

        public int? SubmitterTransactionId { get; set; }

        public int? UnsubmittedId { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as EntityReference;

            return this.Id == other?.Id && this.SubmitterTransactionId == other?.SubmitterTransactionId && this.UnsubmittedId == other?.UnsubmittedId;
        }

        public override int GetHashCode()
        {
            return ((17 * 31 + this.Id.GetHashCode()) * 31 + this.SubmitterTransactionId.GetHashCode()) * 31 + this.UnsubmittedId.GetHashCode();
        }
    }
}
