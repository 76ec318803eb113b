/*
 * Reply sent back over the fetch bridge, keyed by fetchId. Status tells the caller to resolve or
 * reject. ResponseCode carries an HTTP-style number. The body travels as result text, binaryResult
 * bytes, or StreamBody, which is left out of the JSON. The factories cover rejected exceptions,
 * resolved API errors with an {"error": ...} body, an empty object, and not-found replies.
 */
using VelteVik.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.IO;

namespace LorneRo.Shared.WebApi
{
	public class WebApiResponse
	{
		/// <summary>
		///     WebApiResponse with Error <see cref="P:WebApiResponseCode"/> and Reject <see cref="P:WebApiResponseStatus"/>
		/// </summary>
		public static WebApiResponse Exception(Exception ex)
		{
			// AggregateException.InnerException is the first inner exception, so a task failure
			// reports the message of the first wrapped error.
			if (ex is AggregateException)
				ex = (ex as AggregateException).InnerException ?? ex;
			return Exception(ex.Message);
		}

		/// <summary>
		///     WebApiResponse with Error <see cref="P:WebApiResponseCode"/> and Reject <see cref="P:WebApiResponseStatus"/>
		/// </summary>
		public static WebApiResponse Exception(string message)
		{
			return new WebApiResponse { Status = WebApiResponseStatus.Reject, ResponseCode = WebApiResponseCode.Error, RejectMessage = message };
		}

		/// <summary>
		///     WebApiResponse with ApiError <see cref="P:WebApiResponseCode"/> and Resolve <see cref="P:WebApiResponseStatus"/>
		/// </summary>
		public static WebApiResponse Error(string error)
		{
			// The error still resolves, but with code 422. The caller gets a readable JSON body,
			// for example {"error":"Name missing"}.
			return new WebApiResponse { Status = WebApiResponseStatus.Resolve, ResponseCode = WebApiResponseCode.ApiError, Body = new { error = error }.AsJson() };
		}


		/// <summary>
		/// One shared instance. ResponseCode keeps its default of Ok.
		/// </summary>
		public static WebApiResponse Empty = new WebApiResponse { Status = WebApiResponseStatus.Resolve, Body = "{}" };

		/// <summary>
		/// Body bytes are "404" as UTF-8, sent through StreamBody and so not serialized.
		/// </summary>
		public static WebApiResponse NotFoundDefault = new WebApiResponse { Status = WebApiResponseStatus.Resolve, ResponseCode = WebApiResponseCode.NotFound, StreamBody = new MemoryStream("404".ToUtf8Bytes()) };

		public static WebApiResponse NotFound(string error = null)
		{
			// A null, empty or whitespace message returns the shared default.
			if (string.IsNullOrWhiteSpace(error))
				return NotFoundDefault;

			return new WebApiResponse { Status = WebApiResponseStatus.Resolve, ResponseCode = WebApiResponseCode.NotFound, BinaryBody = error.ToUtf8Bytes() };
		}

		[JsonProperty("fetchId")]
		public int FetchId { get; set; }

		/// <summary>
		/// Serialized as "Resolve" or "Reject" rather than as a number.
		/// </summary>
		[JsonProperty("status")]
		[JsonConverter(typeof(StringEnumConverter))]
		public WebApiResponseStatus Status { get; set; }

		[JsonProperty("result")]
		public string Body { get; set; }

		[JsonProperty("binaryResult")]
		public byte[] BinaryBody { get; set; }

		[JsonIgnore]
		public Stream StreamBody { get; set; }

		[JsonProperty("rejectMessage")]
		public string RejectMessage { get; set; }

		/// <summary>
		/// With no converter, the enum is written as its number, such as 200.
		/// </summary>
		[JsonProperty("responseCode")]
		public WebApiResponseCode ResponseCode { get; set; } = WebApiResponseCode.Ok;

		[JsonProperty("mimeType")]
		public string MimeType { get; set; } = "application/json";
	}

	public enum WebApiResponseStatus
	{
		Resolve, // webViewApiRequest.resolveAndStringify(json)
		Reject // webViewApiRequest.reject()
	}

	/// <summary>
	/// Values are HTTP status numbers.
	/// </summary>
	public enum WebApiResponseCode
	{
		Ok = 200,
		ApiError = 422,
		ExistsError = 409,
		Error = 500,
		NotFound = 404
	}
}
