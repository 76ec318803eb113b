/*
 * Configures the ISO date converter with a pattern of date, time to seconds and UTC offset
 * separated by spaces, and adjusts parsed values to universal time. The overrides only delegate to
 * the base converter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Globalization;

namespace VelteVik.Common
{
    public class TIsoDateTimeConverter: IsoDateTimeConverter
    {
        public TIsoDateTimeConverter()
        {
            DateTimeStyles = DateTimeStyles.AdjustToUniversal;
            DateTimeFormat = "yyyy-MM-dd HH:mm:ss zzz";
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            base.WriteJson(writer, value, serializer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return base.ReadJson(reader, objectType, existingValue, serializer);
        }
    }
}
