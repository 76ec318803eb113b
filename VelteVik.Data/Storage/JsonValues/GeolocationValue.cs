using Newtonsoft.Json;

namespace VelteVik.Data.Storage.JsonValues {
	/// <summary>
	/// Used by AttachmentButtonFields to record media attachment geolocation data as well as by
	/// DateTimeFields to record date/time lat/long geolocation values.
	/// </summary>
	public class GeolocationValue {
		/// <summary>
		/// Converts decimal degrees to degrees, minutes and seconds. For example, -33.5 gives
		/// 33°30′00.000″ with directions[0]. directions[0] is used for negative values and
		/// directions[1] for zero or positive ones.
		/// </summary>
		public static string ToDms(double latlong, string directions, bool plain) {
			var absLatLong = System.Math.Abs(latlong);

			var latLongDegrees = System.Math.Floor(absLatLong);
			var latLongMinutes = System.Math.Floor(60 * (absLatLong - latLongDegrees));
			// Seconds are taken from the fraction left after whole minutes: 3600 × 0.5 − 60 × 30 =
			// 0.
			var latLongSeconds = 3600 * (absLatLong - latLongDegrees) - 60 * latLongMinutes;

			var direction = directions[latlong < 0 ? 0 : 1];

			return plain
				? $"{latLongDegrees}:{latLongMinutes:00}:{latLongSeconds:00.000}{direction}"
				: $"{latLongDegrees}°{latLongMinutes:00}′{latLongSeconds:00.000}″{direction}";
		}

		/// <summary>
		/// May be <c>null</c> for calls to <see cref="VelteVik.Data.Api.ApiImplementation.UserUpdate"/>.
		/// </summary>
		[JsonProperty("lat")]
		public double? Lat { get; set; }

		/// <summary>
		/// May be <c>null</c> for calls to <see cref="VelteVik.Data.Api.ApiImplementation.UserUpdate"/>.
		/// </summary>
		[JsonProperty("long")]
		public double? Long { get; set; }

		[JsonProperty("accuracy")]
		public double? AccuracyInMeters { get; set; }

		[JsonProperty("timestamp")]
		public System.DateTimeOffset Timestamp { get; set; }

		[JsonIgnore]
		public string LatDms => Lat.HasValue
			? ToDms(Lat.Value, "SN", false)
			: null;

		[JsonIgnore]
		public string LongDms => Long.HasValue
			? ToDms(Long.Value, "WE", false)
			: null;

		/// <summary>
		/// All three values are required; without an accuracy the position is treated as
		/// unavailable.
		/// </summary>
		[JsonIgnore]
		public bool IsAvailable => Lat.HasValue && Long.HasValue && AccuracyInMeters.HasValue;

		/// <param name="plain">
		/// Indicates if the renderer will be able to show the special 'PLUS-MINUS SIGN' character (0xB1).
		/// </param>
		public string ToDisplayString(bool withTimestamp, bool plain) {
			// Clamped to at least 1, so the text never shows ±0m; accuracies below 1 m display as
			// 1m.
			var accuracy = System.Math.Max(1, AccuracyInMeters.GetValueOrDefault());

			var plusMinus = plain ? "+/-" : "±";

			// Plain output keeps the stored offset and prints it with zzz. Otherwise the time is
			// converted to local time and the offset is omitted.
			var timestamp = plain ? Timestamp : Timestamp.ToLocalTime();

			var format = plain ? "yyyy-MM-dd HH:mm zzz" : "yyyy-MM-dd HH:mm";

			var geolocationValue = IsAvailable
				? $"{ToDms(Lat.Value, "SN", plain)} {ToDms(Long.Value, "WE", plain)} {plusMinus}{accuracy:0}m"
				: "Not available";

			return withTimestamp ? $"{geolocationValue}, {timestamp.ToString(format)}" : geolocationValue;
		}
	}
}
