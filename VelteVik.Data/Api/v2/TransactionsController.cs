/*
 * Lists and creates transactions over the v2 API. List posts a JSON filter and unwraps the
 * returned Transactions into its list. Create sends a multipart form whose JSON part is trimmed by
 * a nested contract resolver to the fields the create call takes, with any attachments as file
 * parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using VelteVik.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp.Portable;
using RestSharp.Portable.Authenticators;
using RestSharp.Portable.HttpClient;

namespace VelteVik.Data.Api.v2
{
	public class TransactionsController : BaseController
	{
		public async Task<List<Transaction>> List(
			int after,
			int limit = 100,
			bool core = true,
			string[] projects = null,
			string deviceId = null)
		{
			var body = new
			{
				afterTransactionId = after,
				limit,
				core,
				projects,
				deviceId
			};
			var request = new RestRequest("transactions/list", Method.POST);
			request.AddJsonBody(body);
			var transactions = await this.Execute<Transactions>(request);
			return transactions.All;
		}

		public async Task<TransactionCreateResult> Create(UnsubmittedTransaction transaction)
		{
			var request = new RestRequest("transactions", Method.POST);
			var jsonSettings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				ContractResolver = new UnsubmittedTransactionCreateContractResolver()
			};
			var data = JsonConvert.SerializeObject(transaction, jsonSettings);
			// The serialized JSON goes in as a form parameter whose name includes the double
			// quotes.
			request.AddParameter(@"""transaction""", data);

			if (transaction.Attachments?.Count > 0)
			{
				transaction.Attachments.ForEach(item=>request.AddFile(item.AttachmentName, item.Data, item.FileName, item.ContentType));
			}
			else
			{
				// With no attachments, a one-byte dummy file is added so the request is still sent
				// as multipart.
				request.AddFile("ForceMultiPart", new byte[1], "ForceMultiPart");
			}

			// Status codes are ignored so an error body is still parsed into
			// TransactionCreateResult; a 401 still throws.
			return await this.Execute<TransactionCreateResult>(request, ignoreResponseStatusCode: true);
		}

		private class UnsubmittedTransactionCreateContractResolver : DefaultContractResolver
		{
			/// <summary>
			/// Only these members are serialized. Attachments and every other member are left out,
			/// so attachment data travels only as file parts.
			/// </summary>
			private static readonly string[] UnsubmittedTransactionCreateProperties =
			{
				nameof(UnsubmittedTransaction.Submitted),
				nameof(UnsubmittedTransaction.Status),
				nameof(UnsubmittedTransaction.SubmittedFromDevice),
				nameof(UnsubmittedTransaction.SubmitterTransactionId),
				nameof(UnsubmittedTransaction.ClientPlatformInfo),
				nameof(UnsubmittedTransaction.TransactionType),
				nameof(UnsubmittedTransaction.AttachmentNames),
				nameof(UnsubmittedTransaction.ProjectId),
			};

			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				var properties = base.CreateProperties(type, memberSerialization);

				// Filtering applies only to UnsubmittedTransaction itself, so nested types keep
				// all their properties. Matching uses UnderlyingName, the CLR member name, so JSON
				// renames don't affect it.
				if (type == typeof(UnsubmittedTransaction))
				{
					properties = properties.Where(property =>
							UnsubmittedTransactionCreateProperties.Contains(property.UnderlyingName))
						.ToList();
				}

				return properties;
			}
		}
	}
}
