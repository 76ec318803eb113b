/*
 * Checks four converters of VelteVik.Common by calling WriteJson and ReadJson directly with a null
 * serializer. Each value sits in a one-property object {"v": ...}: Write builds that object, and
 * Read steps into it before the converter reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using VelteVik.Common;
using Xunit;

namespace LorneRo.Tests.Common
{
    // The serializers of VelteVik.Data call the converters directly, with no JsonSerializer: so do these tests.
    public class JsonConverterTests
    {
        /// <summary>
        /// Wrapping the value as property v lets each converter write a bare value inside a valid
        /// object; the writer is disposed before the StringWriter is read, so all output is
        /// flushed.
        /// </summary>
        private static string Write(JsonConverter converter, object value)
        {
            var text = new StringWriter();
            using (var writer = new JsonTextWriter(text))
            {
                writer.WriteStartObject();
                writer.WritePropertyName("v");
                converter.WriteJson(writer, value, null);
                writer.WriteEndObject();
            }
            return text.ToString();
        }

        private static object Read(JsonConverter converter, string json, Type type)
        {
            // DateParseHandling.None keeps date-like strings as strings, so TIsoDateTimeConverter
            // parses the text itself instead of receiving a DateTime the reader made.
            var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            reader.Read(); // {
            reader.Read(); // "v"
            reader.Read(); // the value
            return converter.ReadJson(reader, type, null, null);
        }

        [Fact]
        public void RawJsonConverterKeepsJsonTextAsIs()
        {
            // The string is written as JSON itself, not quoted, and blank text is written as null.
            Assert.Equal("{\"v\":{\"a\":[1,2]}}", Write(new RawJsonConverter(), "{\"a\":[1,2]}"));
            Assert.Equal("{\"v\":null}", Write(new RawJsonConverter(), " "));

            var read = (string)Read(new RawJsonConverter(), "{\"v\":{\"a\":1}}", typeof(string));
            // The text read back is checked by parsing it, not by comparing its exact characters.
            Assert.Equal(1, (int)Newtonsoft.Json.Linq.JObject.Parse(read)["a"]);
            Assert.Null(Read(new RawJsonConverter(), "{\"v\":null}", typeof(string)));
        }

        [Fact]
        public void ObjectJsonConverterEmbedsAndReadsAnObject()
        {
            var cellDependencies = new Dictionary<string, List<string>> { { "A1", new List<string> { "B1", "B2" } } };
            var json = Write(new ObjectJsonConverter(), cellDependencies);
            Assert.Equal("{\"v\":{\"A1\":[\"B1\",\"B2\"]}}", json);

            var read = (Dictionary<string, List<string>>)Read(new ObjectJsonConverter(), json, typeof(Dictionary<string, List<string>>));
            Assert.Equal(new[] { "B1", "B2" }, read["A1"]);
        }

        private class Filter
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        [Fact]
        public void StringToObjectJsonConverterWritesAnObjectAsAJsonString()
        {
            var json = Write(new StringToObjectJsonConverter(), new Filter { Id = 3, Name = "open" });
            // The object is serialized and then written as a string value, so its quotes are
            // escaped.
            Assert.Equal("{\"v\":\"{\\\"Id\\\":3,\\\"Name\\\":\\\"open\\\"}\"}", json);

            var read = (Filter)Read(new StringToObjectJsonConverter(), json, typeof(Filter));
            Assert.Equal(3, read.Id);
            Assert.Equal("open", read.Name);
            // An empty string reads back as a new object with default values, not as null.
            Assert.Equal(0, ((Filter)Read(new StringToObjectJsonConverter(), "{\"v\":\"\"}", typeof(Filter))).Id);
        }

        [Fact]
        public void TIsoDateTimeConverterWritesUniversalTimeAndReadsItBack()
        {
            // 10:30:15 at +11:00 is 23:30:15 UTC on the previous day, 29 February in the leap year
            // 2024, and it is written with a +00:00 offset.
            var local = new DateTimeOffset(2024, 3, 1, 10, 30, 15, TimeSpan.FromHours(11));
            var json = Write(new TIsoDateTimeConverter(), local);
            Assert.Equal("{\"v\":\"2024-02-29 23:30:15 +00:00\"}", json);

            var read = (DateTimeOffset)Read(new TIsoDateTimeConverter(), json, typeof(DateTimeOffset));
            // DateTimeOffset equality compares instants, so the value read at +00:00 equals the
            // +11:00 original.
            Assert.Equal(local, read);
        }
    }
}
