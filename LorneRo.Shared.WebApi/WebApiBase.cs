/*
 * Base for URL-routed handlers of a JSON fetch bridge. Each subclass registers one or more
 * case-insensitive URL regexes. ShouldHandleUri accepts a request when its method is in
 * SupportedMethods and some regex matches its URL. Handle then stores the match groups on the
 * request and runs the method's Handle* override on the thread pool. Overrides left in place
 * return null. ParseQueryString splits raw query strings into a lookup.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Storage.Model;
using VelteVik.Data.Api;

namespace LorneRo.Shared.WebApi
{
	public abstract class WebApiBase
	{

		/// <summary>
		/// Head is not in this list, so ShouldHandleUri turns down HEAD requests unless a subclass
		/// overrides SupportedMethods.
		/// </summary>
		static readonly WebApiRequestMethod[] _supportedMethods = new[] { WebApiRequestMethod.Get, WebApiRequestMethod.Post, WebApiRequestMethod.Put, WebApiRequestMethod.Patch };


		public virtual WebApiRequestMethod[] SupportedMethods { get { return _supportedMethods; } }

		/// <summary>
		/// Tried in order of registration, so the constructor's pattern always wins over later
		/// alternates.
		/// </summary>
		List<Regex> _uriRegexes = new List<Regex>();

		protected WebApiBase(string uriRegexPattern)
		{
			AddAlternateUriRegex(uriRegexPattern);
		}

		protected void AddAlternateUriRegex(string uriRegexPattern)
		{
			_uriRegexes.Add(new Regex(uriRegexPattern, RegexOptions.IgnoreCase));
		}


		/// <summary>
		/// Returns the first successful match in registration order, or null when no pattern
		/// matches.
		/// </summary>
		protected Match GetMatchingRegex(WebApiRequest request)
		{
			return _uriRegexes.Select(item => item.Match(request.Url)).FirstOrDefault(item => item.Success);
		}

		/// <summary>
		/// Keys are the group names of the first matching regex, including "0" for the whole match.
		/// Groups that did not take part are skipped. With no match the lookup is empty.
		/// </summary>
		protected System.Linq.ILookup<string, string> GetMatchingRegexParameters(WebApiRequest request)
		{
			foreach (var regex in _uriRegexes)
			{
				var match = regex.Match(request.Url);
				if (match.Success)
					return regex.GetGroupNames().Where(item => match.Groups[item].Success).ToLookup(item => item, item => match.Groups[item].Value);
			}
			return Enumerable.Empty<string>().ToLookup(item => item);
		}

		public bool ShouldHandleUri(WebApiRequest request)
		{
			return SupportedMethods.Contains(request.Options.Method) && GetMatchingRegex(request) != null;
		}

		/// <summary>
		/// When no pattern matches, GetMatchingRegex returns null, reading Groups throws, and the
		/// catch stores null. Every request.Param call then returns null.
		/// </summary>
		public virtual Task<WebApiResponse> Handle(WebApiRequest request)
		{
			try
			{
				request.SetParamMatching(GetMatchingRegex(request).Groups);
			}
			catch // for unit testing
			{
				request.SetParamMatching(null);
			}

			// The handler runs on the thread pool, so the handler chosen by the method runs off
			// the caller's thread.
			return Task.Run(() =>
			{
				try
				{
					switch (request.Options.Method)
					{
						case WebApiRequestMethod.Get:
							return HandleGet(request);
						case WebApiRequestMethod.Post:
							return HandlePost(request);
						case WebApiRequestMethod.Put:
							return HandlePut(request);
						case WebApiRequestMethod.Patch:
							return HandlePatch(request);
						case WebApiRequestMethod.Head:
							return HandleHead(request);
					}
					// A method with no case here resolves the task to null.
					return null;
				}
				catch (Exception ex)
				{
					// The URL is attached to the exception's Data and the exception is rethrown
					// with `throw;`, which keeps the original stack trace.
					ex.Data["WebApiUrl"] = request.Url;
					throw;
				}
			});
		}

		protected virtual WebApiResponse HandleGet(WebApiRequest request)
		{
			return null;
		}

		protected virtual WebApiResponse HandlePost(WebApiRequest request)
		{
			return null;
		}

		protected virtual WebApiResponse HandlePut(WebApiRequest request)
		{
			return null;
		}

		protected virtual WebApiResponse HandlePatch(WebApiRequest request)
		{
			return null;
		}

		protected virtual WebApiResponse HandleHead(WebApiRequest request)
		{
			return null;
		}


		/// <summary>
		/// "?a=1&amp;b=&amp;c=x=y" gives a→"1" and c→"x=y". "b=" splits to a single element and is
		/// dropped. Repeated keys keep every value in order. A null query gives an empty lookup.
		/// Values are not unescaped here.
		/// </summary>
		public static ILookup<string, string> ParseQueryString(string query)
		{
			query = query ?? string.Empty;
			query = query.StartsWith("?") ? query.Substring(1) : query;
			return query.Split(new[] { "&" }, StringSplitOptions.RemoveEmptyEntries).Select(item => item.Split(new[] { "=" }, 2, StringSplitOptions.RemoveEmptyEntries)).Where(item => item.Length == 2).ToLookup(item => item[0], item => item[1]);
		}
	}
}
