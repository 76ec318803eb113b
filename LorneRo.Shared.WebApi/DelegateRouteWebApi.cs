/*
 * Exposes a caller-supplied delegate as a route that accepts only GET. The Action constructor
 * appends an optional query-string group and an end anchor to the pattern and always answers with
 * an empty response. The Func constructor leaves the pattern as given and runs through HandleGet.
 * The async constructor skips the base dispatch and returns a task that the delegate must
 * complete.
 */
using System;
using System.Threading.Tasks;

namespace LorneRo.Shared.WebApi
{
	public class DelegateRouteWebApi : WebApiBase
	{
		static WebApiRequestMethod[] _supportedMethods = new WebApiRequestMethod[] {
			WebApiRequestMethod.Get
		};

		public override WebApiRequestMethod[] SupportedMethods {
			get {
				return _supportedMethods;
			}
		}

		public DelegateRouteWebApi (string uri, Action<WebApiRequest> handler)
			: this (uri + @"(?<queryString>\?.+){0,1}$", request => {
				handler (request);
				return WebApiResponse.Empty;
			})
		{
		}

		Func<WebApiRequest,WebApiResponse> _handler;
		public DelegateRouteWebApi (string uri, Func<WebApiRequest,WebApiResponse> handler)
			: base(uri)
		{
			_handler = handler;
		}

		Action<WebApiRequest, TaskCompletionSource<WebApiResponse>> _asyncHandler;
		public DelegateRouteWebApi (string uri, Action<WebApiRequest, TaskCompletionSource<WebApiResponse>> handler)
			: base(uri)
		{
			_asyncHandler = handler;
		}

		public override Task<WebApiResponse> Handle (WebApiRequest request)
		{
			// The async delegate owns the returned task, which stays pending until the handler
			// sets a result or exception on the source.
			if (_asyncHandler != null) {
				var taskSource = new TaskCompletionSource<WebApiResponse> ();
				_asyncHandler(request, taskSource);
				return taskSource.Task;
			} else {
				return base.Handle(request);
			}
		}

		protected override WebApiResponse HandleGet(WebApiRequest request)
		{
			return _handler (request);
		}
	}
}
