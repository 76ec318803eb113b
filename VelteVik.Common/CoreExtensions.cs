using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Microsoft.IO;
using NodaTime;
using NodaTime.Text;
using Newtonsoft.Json;

namespace VelteVik.Common {
	public static class CoreExtensions {
		/// <summary>
		/// Thousands separators and exponents are not allowed, so "1,000" and "1e3" fail to parse.
		/// With a null provider, the current culture's decimal separator applies.
		/// </summary>
		private const NumberStyles AllowedNumberStyles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;

		/// <summary>
		/// Shared by all the compress and decompress methods, so buffers are pooled and reused
		/// rather than allocated per call.
		/// </summary>
		private static RecyclableMemoryStreamManager CompressBytesRecyclableMemoryStreamManager = new RecyclableMemoryStreamManager();

		/// <summary>
		/// Runs an action when disposed
		/// </summary>
		private class DisposableAction : IDisposable {
			private Action _action;

			public DisposableAction(Action action) {
				_action = action;
			}

			public void Dispose() {
				// Each Dispose call runs the action again.
				_action();
			}
		}

		/// <summary>
		/// Dispose the object when the container is disposed
		/// </summary>
		public static void HoldDisposable(this IDisposable disposable, IDisposableContainer container) {
			// A fresh Guid key never matches an existing entry, so nothing already held gets
			// disposed.
			var key = Guid.NewGuid().ToString();
			disposable.SwapAndHoldDisposable(container, key);
		}

		public static T DisposeWith<T>(this T disposable, IDisposableContainer container) where T : IDisposable {
			var key = Guid.NewGuid().ToString();
			((IDisposable)disposable).SwapAndHoldDisposable(container, key);
			return disposable;
		}

		/// <summary>
		/// Dispose the object when the container is disposed
		/// Swap-and-dispose if one with the same key already exists
		/// </summary>
		public static void SwapAndHoldDisposable(this IDisposable disposable, IDisposableContainer container, string key) {
			// A null key gets a fresh Guid, which makes this behave like HoldDisposable.
			key = key ?? Guid.NewGuid().ToString();

			IDisposable existing;
			if (container.Disposables.TryGetValue(key, out existing)) {
				// The old holder is disposed before it is overwritten, so a replaced item still
				// gets disposed.
				existing.Dispose();
			}

			container.Disposables[key] = disposable;
		}

		/// <summary>
		/// Manually dispose an item held in the container
		/// </summary>
		public static void Dispose(this IDisposableContainer container, string key) {
			IDisposable instance;
			// The entry is not removed from Disposables after it is disposed here.
			if (container.Disposables.TryGetValue(key, out instance)) {
				instance.Dispose();
			}
		}

		/// <summary>
		/// Do something when the container is disposed, 
		/// or immediately if it is already disposed
		/// </summary>
		public static void OnDispose(this IDisposableContainer container, Action action, string key = null) {
			// Once the container is disposed, a held action would never run, so it runs now
			// instead.
			if (container.IsDisposed) {
				action();
				return;
			}
			var disposable = new DisposableAction(action);
			// A non-blank key replaces and runs any action already held under that key. Blank or
			// null keys always add a new entry.
			if (!string.IsNullOrWhiteSpace(key)) {
				disposable.SwapAndHoldDisposable(container, key);
				return;
			}
			disposable.DisposeWith(container);
		}

		public static string ToListDate(this DateTime dateTime) {
			return dateTime.ToString("dd MMM yyyy");
		}

		public static string ToListDate(this DateTime? dateTime) {
			if (dateTime == null) return null;
			return dateTime.Value.ToListDate();
		}

		public static string ToLongDate(this DateTime dateTime) {
			return dateTime.ToString("dddd, dd MMMM yyyy");
		}

		public static string ToLongDate(this DateTime? dateTime) {
			if (dateTime == null) return null;
			return dateTime.Value.ToLongDate();
		}

		public static byte[] Compress(this string @string) {
			// Null, empty or whitespace-only input returns null, not an empty array.
			if (String.IsNullOrWhiteSpace(@string)) return null;

			using (var compressedStream = new RecyclableMemoryStream(CompressBytesRecyclableMemoryStreamManager)) {
				// leaveOpen keeps compressedStream usable after gzip closes. gzip must be disposed
				// before ToArray so the final block and trailer get written.
				using (var gzip = new GZipStream(compressedStream, CompressionLevel.Fastest, true)) {
					// No byte-order mark is written. The writer is disposed first so it flushes
					// into gzip before gzip closes.
					using (var sw = new StreamWriter(gzip, new UTF8Encoding(false), 1024, true)) {
						sw.Write(@string);
					}
				}
				return compressedStream.ToArray();
			}
		}

		public static byte[] CompressBytes(this byte[] bytes) {
			// Unlike Compress, an empty array is still compressed instead of returning null.
			if (bytes == null) return null;

			using (var compressedStream = new RecyclableMemoryStream(CompressBytesRecyclableMemoryStreamManager)) {
				using (var gzip = new GZipStream(compressedStream, CompressionLevel.Fastest, true)) {
					gzip.Write(bytes, 0, bytes.Length);
				}
				return compressedStream.ToArray();
			}
		}

		public static string Decompress(this byte[] bytes) {
			if (bytes == null) return null;

			using (var gzip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress)) {
				// Byte-order-mark detection is off, so the bytes are always read as UTF-8.
				using (var sr = new StreamReader(gzip, new UTF8Encoding(false), false, 1024, true)) {
					return sr.ReadToEnd();
				}
			}
		}

		public static byte[] DecompressBytes(this byte[] bytes) {
			if (bytes == null) return null;

			using (var gzip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress)) {
                using (var memoryStream = new RecyclableMemoryStream(CompressBytesRecyclableMemoryStreamManager)) {
					gzip.CopyTo(memoryStream);
					return memoryStream.ToArray();
				}
			}
		}

		/// <summary>
		/// Does at most n compares, where n is the number of existing items
		/// </summary>
		public static void AddSortedAsc<TItem, TValue>(this IList<TItem> list, TItem item, Func<TItem, TValue> sortBy, IComparer<TValue> comparer = null) {
			comparer = comparer ?? Comparer<TValue>.Default;
			int index = 0;
			// Stops at the first item not below the new one, so the new item goes before any equal
			// items. For example, adding 3 to [1,3,3,5] inserts it at index 1.
			for (; index < list.Count && comparer.Compare(sortBy(list[index]), sortBy(item)) < 0; index++) ;
			list.Insert(index, item);
		}

		/// <summary>
		/// Does at most n compares, where n is the number of existing items
		/// </summary>
		public static void AddSortedDesc<TItem, TValue>(this IList<TItem> list, TItem item, Func<TItem, TValue> sortBy, IComparer<TValue> comparer = null) {
			comparer = comparer ?? Comparer<TValue>.Default;
			int index = 0;
			// Stops at the first item not above the new one, so the new item goes before any equal
			// items.
			for (; index < list.Count && comparer.Compare(sortBy(list[index]), sortBy(item)) > 0; index++) ;
			list.Insert(index, item);
		}

		/// <summary>
		/// Perform an action on each element in a list
		/// </summary>
		public static void ForEach<T>(this IList<T> list, Action<T> action) {
			// On a List<T> the instance method List<T>.ForEach is chosen instead of this one. The
			// action must not modify list while it is being enumerated.
			foreach (var item in list) action(item);
		}

		/// <summary>
		/// Does at most n^2 compares, in the worst case, where n is the number of existing items.
		/// Will not ensure the collection is sorted order if it is already.
		/// </summary>
		public static void SyncListToObservableCollection<TListItem, TCollectionItem, TValue>(this List<TListItem> list, ObservableCollection<TCollectionItem> collection, Func<TListItem, TCollectionItem, bool> equals, Func<TListItem, TCollectionItem> converter, Func<TCollectionItem, TValue> sortBy) {
			// find list items not yet in the collection
			// since items can be added without a time, this has to be n^2 at worst
			var newItems = list.Where(item => collection.Count == 0 || collection.All(item2 => !equals(item, item2))).ToList();
			// remove from collection
			collection.Where(item => list.All(item2 => !equals(item2, item))).ToList().ForEach(item => collection.Remove(item));
			// add to collection
			// does n^2 at worst, since we don't assume the collection is sorted before adding not-yet-added items
			newItems.Select(converter).ToList().ForEach(item => collection.AddSortedDesc(item, sortBy));
		}

		public static List<string> SplitAndTrim(this string source, char separator) {
			// Empty entries are removed before trimming, so whitespace-only pieces stay as empty
			// strings. For example, "a, ,b" split on ',' gives "a", "", "b".
			return source.SplitWithoutTrim(separator).Select(item => item.Trim()).ToList();
		}

		public static List<string> SplitWithoutTrim(this string source, char separator) {
			// A null source yields an empty list.
			return (source ?? string.Empty).Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}

		public static T Clone<T>(this T @object) {
			// The copy holds only what Newtonsoft serializes; anything the serializer skips comes
			// back with its default value.
			return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(@object));
		}

		public static string AsJson<T>(this T @object, bool pretty = false) {
			if (@object == null) {
				// A null value never serializes as "null". A string is IEnumerable, so a null
				// string gives "[]".
				if (typeof(IEnumerable).GetTypeInfo().IsAssignableFrom(typeof(T).GetTypeInfo())) return "[]";
				return "{}";
			}
			// Properties whose value is null are left out of the output.
			return JsonConvert.SerializeObject(@object, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, Formatting = pretty ? Formatting.Indented : Formatting.None });
		}

		public static T FromJson<T>(this string json) {
			if (string.IsNullOrWhiteSpace(json)) return default(T);
			return JsonConvert.DeserializeObject<T>(json);
		}

		public static T As<T>(this object @object) where T : class {
			return @object as T;
		}

		public static T As<T>(this object @object, Action<T> action) where T : class {
			var typedValue = @object as T;
			if (typedValue != null) action(typedValue);
			return typedValue;
		}

		public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int size) {
			// This is an iterator method, so the size check throws only when enumeration starts,
			// not when Batch is called.
			if (size <= 0) {
				throw new ArgumentOutOfRangeException("size", "Must be greater than zero.");
			}
			using (IEnumerator<T> enumerator = source.GetEnumerator()) {
				// Every batch shares one enumerator, so each batch must be fully read before the
				// next one. For example, 1..5 with size 2 gives [1,2], [3,4], [5].
				while (enumerator.MoveNext())
					yield return TakeIEnumerator(enumerator, size);
			}
		}

		private static IEnumerable<T> TakeIEnumerator<T>(IEnumerator<T> source, int size) {
			int i = 0;
			// Current is yielded first because the outer loop has already moved onto it. The loop
			// stops after size items or at the end of the source.
			do {
				yield return source.Current;
			} while (++i < size && source.MoveNext());
		}

		public static T Lock<T>(this object @lock, Func<T> func) {
			lock (@lock) {
				return func();
			}
		}

		public static void Lock(this object @lock, Action action) {
			lock (@lock) {
				action();
			}
		}

		/// <summary>
		/// The lock is taken on a thread-pool thread, so the caller is not blocked while it waits.
		/// </summary>
		public static Task<T> AsyncLock<T>(this object @lock, Func<T> func) {
			return Task.Run(() => {
				lock (@lock) {
					return func();
				}
			});
		}

		public static Task AsyncLock(this object @lock, Action action) {
			return Task.Run(() => {
				lock (@lock) {
					action();
				}
			});
		}

		public static TResult Using<T, TResult>(this T @object, Func<T, TResult> func) where T : IDisposable {
			// @object is disposed even if func throws.
			using (@object) {
				return func(@object);
			}
		}

		public static TResult UsingWithLock<T, TResult>(this T @object, object @lock, Func<T, TResult> func) where T : IDisposable {
			// The lock is held through both the call and the disposal of @object.
			lock (@lock) {
				using (@object) {
					return func(@object);
				}
			}
		}

		public static void UsingWithLock<T>(this T @object, object @lock, Action<T> action) where T : IDisposable {
			lock (@lock) {
				using (@object) {
					action(@object);
				}
			}
		}

		private static readonly Dictionary<Type, List<PropertyInfo>> CachedRuntimeProperties = new Dictionary<Type, List<PropertyInfo>>();

		public static List<PropertyInfo> GetCachedRuntimeProperties(this Type type) {
			List<PropertyInfo> properties;
			// use get-try-add under the lock, since a plain dictionary is not safe for concurrent reads and writes
			lock (CachedRuntimeProperties) {
				if (!CachedRuntimeProperties.TryGetValue(type, out properties)) {
					// Only properties with a set accessor are cached. Entries are never removed.
					CachedRuntimeProperties[type] = properties = type.GetRuntimeProperties().Where(item => item.SetMethod != null).ToList();
				}
			}
			return properties;
		}

		#region Dates and times

		/// <summary>
		/// Invariant culture keeps parsing independent of the device locale. "z" is a zone id from
		/// the TZDB provider.
		/// </summary>
		private static ZonedDateTimePattern _pattern = ZonedDateTimePattern.CreateWithInvariantCulture("HH:mm:ss z", DateTimeZoneProviders.Tzdb);
		private static LocalDateTimePattern _localPattern = LocalDateTimePattern.CreateWithInvariantCulture("HH:mm:ss");
		private static LocalDateTimePattern _localPatternHoursMinutesOnly = LocalDateTimePattern.CreateWithInvariantCulture("HH:mm");
		/// <summary>
		/// Captured once, so a later change of the device time zone is not seen.
		/// </summary>
		private static DateTimeZone _systemTimeZone = DateTimeZoneProviders.Tzdb.GetSystemDefault();

		/// <summary>
		/// Converts a string into a time
		/// </summary>
		public static TimeSpan? ToTime(this string timeString) {
			if (string.IsNullOrWhiteSpace(timeString)) return null;
			timeString = timeString.Trim();

			// attempt to parse a ZonedDateTimePattern e.g. "00:25:01 PST"
			var zonedDateTimeParseResult = _pattern.Parse(timeString);
			if (zonedDateTimeParseResult.Success) {
				var parsedZonedDateTimeValue = zonedDateTimeParseResult.Value;
				// We want it relative to now in terms of date.
				parsedZonedDateTimeValue = parsedZonedDateTimeValue.WithZone(_systemTimeZone);
				return parsedZonedDateTimeValue.ToDateTimeOffset().TimeOfDay;
			}

			// attempt to parse a LocalDateTimePattern e.g. "00:25:01"
			var localDateTimeParseResult = _localPattern.Parse(timeString);
			if (localDateTimeParseResult.Success) {
				var parsedLocalDateTimeValue = localDateTimeParseResult.Value;
				// We want it relative to now in terms of date.
				var zonedDateTime = parsedLocalDateTimeValue.InZoneLeniently(_systemTimeZone);
				return zonedDateTime.ToDateTimeOffset().TimeOfDay;
			}

			// attempt to parse a LocalDateTimePattern e.g. "00:25"
			localDateTimeParseResult = _localPatternHoursMinutesOnly.Parse(timeString);
			if (localDateTimeParseResult.Success) {
				var parsedLocalDateTimeValue = localDateTimeParseResult.Value;
				// We want it relative to now in terms of date.
				var zonedDateTime = parsedLocalDateTimeValue.InZoneLeniently(_systemTimeZone);
				return zonedDateTime.ToDateTimeOffset().TimeOfDay;
			}

			return null;
		}

		public static DateTimeOffset? ToDate(this string dateString) {
			if (string.IsNullOrWhiteSpace(dateString)) return null;
			dateString = dateString.Trim();
			DateTimeOffset date;
			// Parsing uses the current culture, so day and month order follow the device locale. A
			// string without an offset gets the local offset.
			if (DateTimeOffset.TryParse(dateString, out date)) return date;
			return null;
		}

		#endregion

		public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items) {
			foreach (var item in items) {
				collection.Add(item);
			}
		}

		public static string ToDisplayString(this Enum @enum) {
			// Falls back to the member name when there is no DisplayAttribute. @enum must be a
			// single named member, because other values have no matching field.
			return (@enum.GetType().GetRuntimeField(@enum.ToString()).GetCustomAttributes().OfType<DisplayAttribute>().FirstOrDefault() ?? new DisplayAttribute(@enum.ToString())).Name;
		}
		public static string ToDisplayDescription(this Enum @enum) {
			return (@enum.GetType().GetRuntimeField(@enum.ToString()).GetCustomAttributes().OfType<DisplayAttribute>().FirstOrDefault() ?? new DisplayAttribute(@enum.ToString())).Description;
		}

		public static TEnum ToEnum<TEnum>(this string @string, TEnum? @default = default(TEnum?)) where TEnum : struct {
			TEnum value;

			// Do an exact match first
			if (Enum.TryParse(@string, true, out value))
				return value;

			// Now look for an enum where the value's display name matches the string
			var enumType = typeof(TEnum);
			// Display names are compared exactly, with case, unlike the name match above.
			var item = Enum.GetNames(enumType).Select(name => enumType.GetRuntimeField(name))
				.FirstOrDefault(item2 => (item2.GetCustomAttribute<DisplayAttribute>() ?? new DisplayAttribute(item2.Name)).Name == @string);

			// use the enum if found
			if (item != null)
				return (TEnum)Enum.Parse(enumType, item.Name);

			// Otherwise return default if we have one
			if (@default.HasValue)
				return @default.Value;

			// no match found
			throw new Exception("can't convert to enum");
		}

		public static TEnum ToEnum<TEnum>(this string @string, TEnum @default) where TEnum : struct {
			// A default is always supplied, so this overload returns @default instead of throwing
			// when nothing matches.
			return @string.ToEnum<TEnum>((TEnum?)@default);
		}

		public static bool IsSubclassOfGeneric(this Type toCheck, Type generic) {
			return GetSubclassOfGeneric(toCheck, generic) != null;
		}

		public static Type GetSubclassOfGeneric(this Type toCheck, Type generic) {
			while (toCheck != null && toCheck != typeof(object)) {
				var ti = toCheck.GetTypeInfo();
				// Only the base-class chain is searched, not interfaces. generic must be an open
				// definition such as typeof(List<>), because a closed generic type never matches.
				var cur = ti.IsGenericType ? ti.GetGenericTypeDefinition() : toCheck;
				if (generic == cur) {
					return toCheck;
				}
				toCheck = ti.BaseType;
			}
			return null;
		}

		public static bool ContainsAny<T>(this IEnumerable<T> lookIn, IList<T> lookFor) {
			foreach (var item in lookIn) {
				if (lookFor.Contains(item)) return true;
			}
			return false;
		}

		public static bool EqualsIgnoreCase(this string string1, string string2) {
			// Two nulls count as equal; a single null never does.
			if (string1 == null || string2 == null) return string1 == null && string2 == null;
			return string1.Equals(string2, StringComparison.OrdinalIgnoreCase);
		}

		public static bool ContainsIgnoreCase(this IEnumerable<string> list, string value) {
			if (list == null) {
				return false;
			}
			return list.Contains(value, StringComparer.OrdinalIgnoreCase);
		}

		private static readonly CompareInfo CurrentCompareInfo = CultureInfo.CurrentCulture.CompareInfo;

		public static bool ContainsIgnoreCase(this string haystack, string needle) {
			// A blank needle always matches, even in a null haystack. Otherwise a blank haystack
			// matches nothing.
			if (string.IsNullOrWhiteSpace(haystack) || string.IsNullOrWhiteSpace(needle)) return string.IsNullOrWhiteSpace(needle);
			return CurrentCompareInfo.IndexOf(haystack, needle, CompareOptions.IgnoreCase) >= 0;
		}

		public static long VersionStringAsNumber(this string version) {
			try {
				if (!string.IsNullOrWhiteSpace(version)) {
					var parenIndex = version.IndexOf("(");
					if (parenIndex != -1) {
						version = version.Substring(0, parenIndex);
					}
					// Each part counts 10000 times the part after it. For example, "1.2.3" gives
					// 3*10^4 + 2*10^8 + 1*10^12. Text from "(" onward is dropped, and any part
					// that fails to convert makes the result 0.
					return (version ?? string.Empty).Split(new[] { '.' }).Reverse().Select((versionPart, index) => Convert.ToInt64(versionPart) * (long) Math.Pow(10000d, index + 1)).Sum();
				}
			}
			catch (Exception) {
			}
			return 0;
		}

		/// <summary>
		/// Joins multiple sequences by interleaving the elements of each one.
		/// </summary>
		/// <typeparam name="T">The type of the elements of the input sequence.</typeparam>
		/// <param name="source1">The sequence to merge with the other sequences</param>
		/// <param name="sources">The other sequences to merge</param>
		/// <returns>An IEnumerable<T> that contains the elements of each of the input sequences, interleaved.</returns>
		/// <remarks>
		/// This method retains all 'left over' items - that is, if one sequence finishes early, 
		/// all items from all other sequences are placed at the end, in the order they appear in the input.
		/// </remarks>
		public static IEnumerable<T> Interleave<T>(this IEnumerable<T> source1, params IEnumerable<T>[] sources) {
			var list = sources.ToList();
			list.Insert(0, source1);
			// Example: [1,2,3] with [a] gives 1, a, 2, 3.
			return list.TransposeOverhanging().SelectMany(item => item);
		}

		/// <summary>
		/// Given a collection of collections, transpose the elements of all the collections: return
		/// a sequence of collections consisting of the first elements from each sequence, then the 
		/// second elements from each sequence, etc.  Since the collections are not the same length
		/// in general, sequences that have finished are skipped in the transposed sequences.
		/// </summary>
		/// <typeparam name="T">The type of the elements of the input sequence</typeparam>
		/// <param name="source">The sequences to transpose</param>
		private static IEnumerable<IEnumerable<T>> TransposeOverhanging<T>(this IEnumerable<IEnumerable<T>> source) {
			List<IEnumerator<T>> enumerators = source.Select(e => e.GetEnumerator()).ToList();
			T[] result;
			try {
				do {
					// The last array yielded is always empty. SelectMany turns it into nothing.
					// Enumerators are disposed at the end, or when the caller stops early.
					result = enumerators.Where(e => e.MoveNext()).Select(e => e.Current).ToArray();
					yield return result;
				} while (result.Any());
			}
			finally {
				enumerators.ForEach(e => e.Dispose());
			}
		}

		public static IEnumerable<TResult> SelectNotNull<T, TResult>(this IEnumerable<T> items, Func<T, TResult> selector) {
			// The cast to object lets the null test work for an unconstrained TResult. Null
			// nullables are removed, but plain value types never are.
			return items.Select(selector).Where(item => (object)item != null);
		}

		public static byte[] ToUtf8Bytes(this string @string) {
			return Encoding.UTF8.GetBytes(@string ?? string.Empty);
		}

		public static int? ToInt32(this string @string) {
			int intValue;
			if (!string.IsNullOrWhiteSpace(@string) && int.TryParse(@string, out intValue)) {
				return intValue;
			}
			return null;
		}

		public static int? FirstOrDefaultInt32(this ICollection<int> ints, int? @default = null) {
			// An empty collection returns @default rather than 0.
			if (ints.Count > 0)
				return ints.FirstOrDefault();
			return @default;
		}

		public static List<int> ToInt32List(this int? @int) {
			if (@int != null) {
				var @new = new List<int>();
				@new.Add(@int.Value);
				return @new;
			}
			return new List<int>();
		}

		public static void ThrowIf(this object @object, bool condition, string message) {
			if (condition)
				throw new Exception(message);
		}

		public static void ThrowIfNull(this object @object, string message) {
			@object.ThrowIf(@object == null, message);
		}

		public static void IfDefined<T>(this T @object, Action action) where T : class {
			if (@object != null)
				action();
		}

		public static void IfDefined<T>(this T @object, Action<T> func) where T : class {
			if (@object != null)
				func(@object);
		}

		public static void With<T>(this T @object, Action<T> action) where T : class {
			@object.IfDefined(action);
		}

		private static INullValueDictionary<string, long?> _totals = NullValueDictionary<string, long?>.Create();
		private static INullValueDictionary<string, long?> _counts = NullValueDictionary<string, long?>.Create();

		/// <summary>
		/// Conditional: non-DEBUG builds drop these calls, including the evaluation of their
		/// arguments.
		/// </summary>
		[Conditional("DEBUG")]
		public static void Record(this Stopwatch sw, string text) {
			var elapsed = sw.ElapsedMilliseconds;
			_totals[text] = _totals[text].GetValueOrDefault() + elapsed;
			_counts[text] = _counts[text].GetValueOrDefault() + 1;
			// Restarting makes the next Record measure only the time since this one.
			sw.Restart();
		}

		[Conditional("DEBUG")]
		public static void Print(this Stopwatch sw) {
			foreach (var key in _totals.Keys) {
				// Total ms / count / 1000 gives average seconds per call. For example, 3000 ms
				// over 4 calls gives 0.75.
				Debug.WriteLine("Average {0} seconds for {1} calls to '{2}'.", (double)_totals[key] / (double)_counts[key] / 1000, _counts[key], key);
			}
		}

		public static void Append(this TextWriter textWriter, string content) {
			textWriter.Write(content);
		}

		public static void AppendFormat(this TextWriter textWriter, string format, params object[] args) {
			textWriter.Write(string.Format(format, args));
		}

		public static void AppendLine(this TextWriter textWriter, string content) {
			textWriter.Write(content);
			textWriter.Write(Environment.NewLine);
		}

		public static async Task<byte[]> AsByteArray(this Stream stream) {
			// Needs a stream that reports Length. Reading starts at the current Position.
			byte[] bytes = new byte[stream.Length];
			int offset = 0, read;
			while (offset < bytes.Length && (read = await stream.ReadAsync(bytes, offset, bytes.Length - offset)) > 0) offset += read;
			return bytes;
		}

		public static DateTime ToDisplayTime(this DateTime dateTime) {
			// Unspecified is labelled UTC without shifting the clock value. Local values are
			// returned unchanged.
			if (dateTime.Kind == DateTimeKind.Utc) return dateTime.ToLocalTime();
			if (dateTime.Kind == DateTimeKind.Unspecified) return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
			return dateTime;
		}

		public static bool TryParseAsDecimal(this string value, out decimal decimalValue) {
			return decimal.TryParse(value, AllowedNumberStyles, null, out decimalValue);
		}

		public static void ReadProperties(this JsonTextReader reader, Dictionary<string, Action<JsonTextReader>> propertyHandlers) {
			while (reader.TokenType != JsonToken.EndObject) {
				if (!reader.Read()) break; // read the property name
				if (reader.TokenType != JsonToken.PropertyName) continue;
				var propertyName = reader.Value as string;
				Action<JsonTextReader> handler;
				// Each handler is entered with the reader on the property name token.
				if (propertyHandlers.TryGetValue(propertyName, out handler)) {
					handler(reader);
					continue;
				}
				// Unexpected property - skip value and continue on
				reader.Skip();
			}
		}

		/// <summary>
		/// Convert a string representation of a date to a date offset
		/// </summary>
		/// <param name="value">example: 2016-12-01T11:17:59+11:00</param>
		public static DateTimeOffset? ToDateTimeOffset(this string value) {
			DateTimeOffset date;
			return !string.IsNullOrWhiteSpace(value) && DateTimeOffset.TryParse(value, out date) ? date : (DateTimeOffset?)null;
		}

		public static bool DoesntEndWith(this string @string, string value) {
			return !@string.EndsWith(value);
		}

		public static bool DoesntContain(this string @string, string value) {
			return !@string.Contains(value);
		}

		public static string ToSafeFileName(this string filename) {
			var filenameBase = Path.GetInvalidFileNameChars();
			var newFileName = new String(filename.ToCharArray().Where(c => !filenameBase.Contains(c)).ToArray());
			// Only names longer than 120 characters that end in ".pdf" (case-sensitive) are
			// shortened. A 130-character name keeps its first 116 characters plus ".pdf", 120 in
			// all.
			if (newFileName.Length > 120 && newFileName.EndsWith(".pdf")) {
				var extension = newFileName.Split('.').LastOrDefault() ?? "";
				newFileName = newFileName.Substring(0, 120 - extension.Length - 1);
				newFileName = newFileName + "." + extension;
			}
			return newFileName;
		}

		public static byte[] Base64UrlDecode(this string input) {
			// See http://tools.ietf.org/html/rfc4648#section-5
			return Convert.FromBase64String(Base64UrlDecodePad(input.Replace('-', '+').Replace('_', '/')));
		}

		private static string Base64UrlDecodePad(string text) {
			// Pads to a multiple of 4. A remainder of 2 adds "==", 3 adds "=", and 0 adds nothing.
			// A remainder of 1 adds three '=' and cannot decode.
			var padding = 3 - ((text.Length + 3) % 4);
			if (padding == 0) {
				return text;
			}
			return text + new string('=', padding);
		}
	}
}
