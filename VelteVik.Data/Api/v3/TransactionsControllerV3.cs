/*
 * Sends transaction requests to the "ape_db_events" endpoints. List posts a paging query and
 * decodes the reply with a dedicated serializer. Create builds a multipart form holding the
 * transaction JSON and any attachment bytes that lack an MD5. A private contract resolver limits
 * which UnsubmittedTransaction properties are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using VelteVik.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using RestSharp.Portable;

namespace VelteVik.Data.Api.v3
{
	public class TransactionsControllerV3 : BaseControllerV3
	{
		public async Task<Transactions> List(int after, int limit = 100, bool core = true, string[] projects = null, string deviceId = null)
		{
			var request = new RestRequest("ape_db_events/list", Method.POST);
			request.AddJsonBody(new { after, limit, core, projects });

			// The reply is read through TransactionsJsonSerializer's stream method instead of the
			// default deserializer.
			return await Execute<Transactions>(request, null, false, TransactionsJsonSerializer.Instance.DeserializeStream);
		}

		public async Task<TransactionCreateResult> Create(UnsubmittedTransaction transaction)
		{
			var request = new RestRequest("ape_db_events", Method.POST);

			var jsonSettings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				ContractResolver = new UnsubmittedTransactionCreateContractResolver()
			};

			var transactionString = JsonConvert.SerializeObject(transaction, jsonSettings);

			// The part name includes the quote characters as written.
			request.AddParameter("\"transaction\"", transactionString);

			// Only attachments with a blank DataMD5 are added as file parts; the rest are left out
			// of the form.
			var attachments = transaction.Attachments?.Where(item => string.IsNullOrWhiteSpace(item.DataMD5))?.ToList();
			if (attachments?.Count > 0) {
				attachments.ForEach(item => {
					request.AddFile(item.AttachmentName, item.Data, item.FileName, item.ContentType);
				});
			} else {
				// With no file parts, a one-byte placeholder file is added so the request still
				// goes out as a multipart form.
				request.AddFile("ForceMultiPart", new byte[1], "ForceMultiPart");
			}

			return await Execute<TransactionCreateResult>(request);
		}


		private class UnsubmittedTransactionCreateContractResolver : DefaultContractResolver
		{
			static readonly string[] UnsubmittedTransactionCreateProperties = new string[] { "Submitted", "Status", "SubmittedFromDevice", "SubmitterTransactionId", "ClientPlatformInfo", "TransactionType", "AttachmentNames", "ProjectId", "TransactionLocation" };


			/// <summary>
			/// Only the nine listed property names are kept for UnsubmittedTransaction itself, and
			/// nested types keep all their properties. Null values are dropped separately by
			/// NullValueHandling.Ignore.
			/// </summary>
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				var properties = base.CreateProperties(type, memberSerialization);

				if (type == typeof(UnsubmittedTransaction)) {
					properties = properties.Where(property => UnsubmittedTransactionCreateProperties.Contains(property.UnderlyingName)).ToList();
				}

				return properties;
			}
		}

	}
}
