/*
 * Splits a base64 data URL into its content type and base64 payload, and decodes the payload to
 * bytes only when Data is first read.
 */
#region Namespace
using System;
using System.Linq;
using System.Text.RegularExpressions;
#endregion
namespace LorneRo.Andriod.Views
{
	public class DataUrl
	{
		private byte[] _data;

		public byte[] Data
		{
			get
			{
				// The payload is decoded once and then cached. An invalid payload throws
				// FormatException here on first access, not in the constructor.
				return _data = _data ?? Convert.FromBase64String(Data64);
			}
		}
		public string Data64
		{
			get;
			private set;
		}

		public string ContentType
		{
			get;
			private set;
		}

		public DataUrl(string url)
		{
			if (url == null)
			{
				throw new ArgumentNullException(nameof(url));
			}

			// The pattern is not anchored at the start and is greedy.
			// "data:text/plain;base64,AAAA" gives ContentType "text/plain" and Data64 "AAAA". A
			// URL without ";base64," fails to match.
			var match = new Regex("data:(.+);base64,(.+)$").Match(url);
			if (!match.Success)
			{
				throw new ArgumentException(@"'url' doesn't look like a data url");
			}

			var groups = match.Groups.OfType<Group>().ToList();
			ContentType = groups[1].Value;
			Data64 = groups[2].Value;
		}
	}
}
