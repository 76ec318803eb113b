/*
 * Serializes and deserializes one model type T by hand through Newtonsoft's reader and writer. A
 * subclass writes an object in SerializeToWriter and reads each property in HandleProperty, and
 * this base supplies the entry points around them. Output can be a string, gzip-compressed bytes,
 * or a copy made by writing to a pooled stream and reading it back. Every read path ends in
 * Deserialize(T, JsonReader). HandleContainer and HandleEntityContainer let a property handler
 * read lists of child items with another serializer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Microsoft.IO;
using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    public abstract class BaseJsonSerializer<T> where T : new()
    {
        /// <summary>
        /// Lets JsonTextReader sit in a using block, where Dispose closes the reader.
        /// </summary>
        private class DisposableJsonTextReader : JsonTextReader, IDisposable
        {
            public DisposableJsonTextReader(TextReader reader) : base(reader)
            {
            }

            public void Dispose()
            {
                Close();
            }
        }

        /// <summary>
        /// One buffer pool for SerializeAndCompress and Clone, shared by all serializers of the
        /// same T.
        /// </summary>
        private static RecyclableMemoryStreamManager SerializeAndCompressRecyclableMemoryStreamManager = new RecyclableMemoryStreamManager();

        public abstract void SerializeToWriter(JsonWriter writer, T @object);
        protected abstract void HandleProperty(T target, JsonReader reader, string propertyName);

        public string Serialize(T @object)
        {
            var sb = new StringBuilder();
            using (var sw = new StringWriter(sb))
            {
                using (var writer = new JsonTextWriter(sw))
                {
                    SerializeToWriter(writer, @object);
                }
            }
            return sb.ToString();
        }

        public byte[] SerializeAndCompress(T @object)
        {
            using (var stream = new RecyclableMemoryStream(SerializeAndCompressRecyclableMemoryStreamManager))
            {
                // leaveOpen is true, so disposing the gzip stream writes its final block while the
                // memory stream stays usable for ToArray below.
                using (var gz = new GZipStream(stream, CompressionLevel.Fastest, true))
                {
                    using (var sw = new StreamWriter(gz))
                    {
                        using (var writer = new JsonTextWriter(sw))
                        {
                            SerializeToWriter(writer, @object);
                        }
                    }
                }
                return stream.ToArray();
            }
        }

        public T Clone(T @object)
        {
            using (var stream = new RecyclableMemoryStream(SerializeAndCompressRecyclableMemoryStreamManager))
            {
                // leaveOpen keeps the stream alive after the writer flushes, so it can be rewound
                // and read back into a new T.
                using (var sw = new StreamWriter(stream, Encoding.UTF8, 1024, true))
                {
                    using (var writer = new JsonTextWriter(sw))
                    {
                        SerializeToWriter(writer, @object);
                    }
                }

                stream.Seek(0, SeekOrigin.Begin);

                return DeserializeStream(stream);
            }
        }

        protected void SerializeEntityContainerToWriter<TItem>(JsonWriter writer, EntityContainer<TItem> container, BaseJsonSerializer<TItem> itemSerializer) where TItem : Entity, new()
        {
            // Items are written in Id order, so the output does not depend on the dictionary's
            // enumeration order.
            SerializeContainerToWriter(writer, container.Values.OrderBy(item => item.Id), (writer2, entity) => itemSerializer.SerializeToWriter(writer2, entity));
        }

        protected void SerializeContainerToWriter<TItem>(JsonWriter writer, IEnumerable<TItem> container, Action<JsonWriter, TItem> serializeItem)
        {
            writer.WriteStartArray();

            foreach (var item in container)
            {
                serializeItem(writer, item);
            }

            writer.WriteEndArray();
        }

        public T DecompressAndDeserialize(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                using (var gz = new GZipStream(stream, CompressionMode.Decompress))
                {
                    return DeserializeStream(gz);
                }
            }
        }

        public T DeserializeBytes(byte[] utf8Bytes)
        {
            using (var stream = new MemoryStream(utf8Bytes))
            {
                return DeserializeStream(stream);
            }
        }

        /// <summary>
        /// The StreamReader disposes the stream it wraps, so the caller's stream is closed when
        /// this returns.
        /// </summary>
        public T DeserializeStream(Stream stream)
        {
            using (var sr = new StreamReader(stream))
            {
                using (var reader = new DisposableJsonTextReader(sr))
                {
                    return Deserialize(reader);
                }
            }
        }

        public T Deserialize(string json)
        {
            using (var sr = new StringReader(json))
            {
                using (var reader = new DisposableJsonTextReader(sr))
                {
                    return Deserialize(new T(), reader);
                }
            }
        }

        public T Deserialize(JsonReader reader)
        {
            return Deserialize(new T(), reader);
        }

        /// <summary>
        /// Accepts a reader placed before any token, on the property name whose value is this
        /// object, or on the value itself. A JSON null returns default(T) and discards target. Any
        /// other non-object token returns target unchanged. Otherwise the loop reads up to the
        /// object's EndObject and leaves the reader there.
        /// </summary>
        public T Deserialize(T target, JsonReader reader)
        {
            if (reader.TokenType == JsonToken.None || reader.TokenType == JsonToken.PropertyName)
            {
                reader.Read();
            }

            if (reader.TokenType == JsonToken.Null)
            {
                return default(T);
            }

            if (reader.TokenType == JsonToken.StartObject)
            {
                reader.Read();
                while (reader.TokenType != JsonToken.EndObject)
                {
                    if (reader.TokenType == JsonToken.PropertyName)
                    {
                        var propName = reader.Value as string;
                        // HandleProperty is entered with the reader on the property name, and
                        // CoerceReaderForProperty may substitute another reader for that one
                        // property.
                        HandleProperty(target, CoerceReaderForProperty(target, reader, propName), propName);
                        // a property no case reads leaves the reader on its value: an object or array is passed over whole
                        if (reader.TokenType == JsonToken.StartObject || reader.TokenType == JsonToken.StartArray)
                        {
                            reader.Skip();
                            reader.Read();
                        }
                    }
                    else
                    {
                        reader.Read();
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// Each item is read by itemSerializer into a fresh TItem and added to the container, which
        /// gives a generated id to any item whose Id is 0.
        /// </summary>
        protected virtual void HandleEntityContainer<TItem>(EntityContainer<TItem> container, JsonReader reader, BaseJsonSerializer<TItem> itemSerializer) where TItem : Entity, new()
        {
            HandleContainer(reader, readerState =>
            {
                container.Add(itemSerializer.Deserialize(readerState));
            });
        }

        /// <summary>
        /// Accepts a JSON array, where each element goes to the callback, or an integer-keyed
        /// object such as {"0": {...}, "1": {...}}, where only names that parse as int reach the
        /// callback, with the reader on the name. The callback must leave the reader on its item's
        /// last token, since the loop then reads one token further. Any other token is ignored,
        /// breaking into an attached debugger.
        /// </summary>
        protected virtual void HandleContainer(JsonReader reader, Action<JsonReader> deserializerIntoContainer)
        {
            if (reader.TokenType == JsonToken.None || reader.TokenType == JsonToken.PropertyName)
            {
                reader.Read();
            }

            if (reader.TokenType == JsonToken.StartArray)
            {
                reader.Read();
                while (reader.TokenType != JsonToken.EndArray)
                {
                    deserializerIntoContainer(reader);
                    reader.Read();
                }
            }
            else if (reader.TokenType == JsonToken.StartObject)
            {
                reader.Read();
                while (reader.TokenType != JsonToken.EndObject)
                {
                    if (reader.TokenType == JsonToken.PropertyName)
                    {
                        var propName = reader.Value as string;
                        int index;
                        if (int.TryParse(propName, out index))
                        {
                            deserializerIntoContainer(reader);
                        }
                    }
                    reader.Read();
                }
            }
            else if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// Hook for a subclass to give HandleProperty a different reader for one property, while
        /// the default passes the reader through.
        /// </summary>
        protected virtual JsonReader CoerceReaderForProperty(T target, JsonReader reader, string propertyName)
        {
            return reader;
        }

        private static readonly Dictionary<Type, JsonConverter> _jsonConverters = new Dictionary<Type, JsonConverter>();

        /// <summary>
        /// Creates each converter type once through its parameterless constructor and reuses it,
        /// with the lock guarding the static cache that serializers of the same T share.
        /// </summary>
        protected virtual JsonConverter GetJsonConverter(Type jsonConverterType)
        {
            JsonConverter converter;
            lock (_jsonConverters)
            {
                if (!_jsonConverters.TryGetValue(jsonConverterType, out converter))
                {
                    _jsonConverters[jsonConverterType] = converter = (JsonConverter)Activator.CreateInstance(jsonConverterType);
                }
            }
            return converter;
        }
    }
}
