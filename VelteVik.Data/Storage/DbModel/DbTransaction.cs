/*
 * Records a Transaction as a SQLite row of plain columns with no JSON copy of it. The constructor
 * copies ids, status, project, type and flags, and reshapes the news feed message.
 */
using System;
using System.Linq;

using VelteVik.Data.Api;

using SQLite.Net.Attributes;

#pragma warning disable 1591
namespace VelteVik.Data.Storage.DbModel {
	public class DbTransaction {
		[PrimaryKey]
		public int Id { get; set; }

		[MaxLength(500)]
		public string SubmittedFromDevice { get; set; }

		public int SubmitterTransactionId { get; set; }

		public TransactionStatus Status { get; set; }

		public int? ProjectId { get; set; }

		public bool IsCore { get; set; }

		[MaxLength(500)]
		public string Message { get; set; }

		public DateTime Created { get; set; }

		public bool Processed { get; set; }

		[Indexed]
		public TransactionType Type { get; set; }

		public DbTransaction() { }

		public DbTransaction(Transaction transaction) {
			Id = transaction.Id;

			Status = transaction.Status;

			SubmitterTransactionId = transaction.SubmitterTransactionId;

			SubmittedFromDevice = transaction.SubmittedFromDevice;

			ProjectId = transaction.ProjectId;

			IsCore = transaction.IsCore;

			// Splits at the first colon only and trims each part, e.g. "Form updated: Site A"
			// becomes "Form updated" and "Site A" on two lines; a null message gives an empty
			// string.
			Message = string.Join(Environment.NewLine, (transaction.NewsFeedMessage ?? string.Empty).Split(new[] { ':' }, 2).Select(item => item.Trim()));

			Created = transaction.CreatedAt.UtcDateTime;

			Type = transaction.TransactionType;

			Processed = transaction.CommittedIsEmpty;
		}
	}
}
#pragma warning restore 1591
