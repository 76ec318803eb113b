/*
 * Base for top-level records, with a type code, a lazily created Guid, a lock version and the
 * transaction ids recorded against the record. A record counts as synced once no unsubmitted
 * transaction ids remain.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public abstract class EntityRoot : Entity
    {
        public abstract EntityRootTypeCode GetTypeCode();

        private Guid _guid;
        [ServerManaged]
        [JsonProperty("dotnet_guid")]
        public virtual Guid Guid
        {
            // Reading an empty Guid creates and stores a new one, so the value stays the same
            // after the first read.
            get
            {
                if (_guid == Guid.Empty)
                {
                    return Guid = Guid.NewGuid();
                }

                return _guid;
            }
            set
            {
                _guid = value;
            }
        }

        [ServerManaged]
        public int? UnsubmittedId { get; set; }

        [ServerManaged]
        [JsonProperty("lock_version")]
        public virtual int LockVersion { get; set; }

        [ServerManaged]
        public bool IsDeleted { get; set; }

        [ServerManaged]
        public bool IsSynced => UnsubmittedTransactionIds.Count == 0;

        [ServerManaged]
        public bool IsNotSynced => !IsSynced;

        [ServerManaged]
        public List<int> UnsubmittedTransactionIds { get; set; } = new List<int>();

        [ServerManaged]
        public List<int> TransactionIds { get; set; } = new List<int>();

        /// <summary>
        /// Re-keying also drops both transaction id lists and the unsubmitted id, resets
        /// LockVersion to 0, and assigns a new Guid.
        /// </summary>
        protected override void ReKeyOverride()
        {
            base.ReKeyOverride();

            UnsubmittedTransactionIds.Clear();
            TransactionIds.Clear();
            UnsubmittedId = null;
            LockVersion = 0;
            Guid = Guid.NewGuid();
        }
    }
}
