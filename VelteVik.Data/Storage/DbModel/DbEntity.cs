/*
 * Base for SQLite rows that keep a whole entity as compressed JSON beside columns copied from it.
 * InitFromEntity sets the shared columns and compresses the entity, by the entity itself when it
 * implements ILazyEntityRoot and otherwise by the subclass's serializer. It then calls the
 * subclass's InternalInitFromEntity. GetEntity decompresses that blob back into an entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VelteVik.Data.Storage.Model;

using SQLite.Net.Attributes;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public abstract class DbEntity<T> where T : EntityRoot, new() {
		[PrimaryKey]
		public int Id { get; set; }

		public int LatestTransactionId {
			get {
				return TransactionIds.Count > 0
					? TransactionIds.Max()
					: 0;
			}

			// Discards what it is given, so a stored value never replaces the maximum computed
			// from TransactionIds, which is 0 when the list is empty.
			set { }
		}

		[MaxLength(1000000000)]
		public string Transactions {
			get {
				return string.Join(",", TransactionIds.OrderBy(item => item));
			}

			set {
				// Skips empty entries, so an empty string gives an empty list; the getter joins in
				// ascending order, e.g. ids 7 and 3 give "3,7".
				TransactionIds = value
					.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(item => int.Parse(item))
					.OrderBy(item => item)
					.ToList();
			}
		}

		public int LockVersion { get; set; }

		[Ignore]
		public List<int> TransactionIds { get; protected set; }

		[Ignore]
		public List<int> UnsubmittedTransactionIds { get; protected set; }

		[MaxLength(1000000000)]
		public byte[] CompressedJson { get; set; }

		public bool IsDeleted { get; set; }

		public int? UnsubmittedId { get; set; }

		public Guid Guid { get; set; }

		protected DbEntity() {
			TransactionIds = new List<int>();

			UnsubmittedTransactionIds = new List<int>();
		}

		protected DbEntity(T entityRoot) {
			InitFromEntity(entityRoot);
		}

		public virtual void InitFromEntity(T entityRoot) {
			// Common properties for all entities
			Id = entityRoot.Id;

			TransactionIds = entityRoot.TransactionIds.ToList();

			LockVersion = entityRoot.LockVersion;

			UnsubmittedTransactionIds = entityRoot.UnsubmittedTransactionIds.ToList();

			CompressedJson = (entityRoot is ILazyEntityRoot)
				? (entityRoot as ILazyEntityRoot).SerializeAndCompress()
				: GetSerializer().SerializeAndCompress(entityRoot);

			IsDeleted = entityRoot.IsDeleted;

			UnsubmittedId = entityRoot.UnsubmittedId;

			Guid = entityRoot.Guid;

			InternalInitFromEntity(entityRoot);
		}

		public virtual T GetEntity() {
			return GetSerializer().DecompressAndDeserialize(CompressedJson);
		}

		public abstract BaseJsonSerializer<T> GetSerializer();

		protected abstract void InternalInitFromEntity(T entityRoot);
	}
}
#pragma warning restore 1591
