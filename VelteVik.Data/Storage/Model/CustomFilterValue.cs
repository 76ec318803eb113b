/*
 * Value of a custom filter under a given label, compared and hashed by the text "label:value". For
 * LabelId 3 and Value "red" that text is "3:red", and a null or empty value both give "3:", so
 * they count as equal.
 */
namespace VelteVik.Data.Storage.Model
{
    using Newtonsoft.Json;
    using System;
    using SQLite.Net.Attributes;
    using System.Collections.Concurrent;

    public class CustomFilterValue : IEquatable<CustomFilterValue>
    {
        [JsonProperty("label_id")]
        public int LabelId { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// Derived, not stored: the custom hash of the "label:value" text, so it changes when
        /// either part changes.
        /// </summary>
        [JsonIgnore]
        public Int32 Id
        {
            get
            {
                return GetFNV1aHashCode(IdString);
            }
        }

        private string IdString
        {
            get
            {
                return string.Format("{0}:{1}", LabelId, Value);
            }
        }

        public bool Equals(CustomFilterValue other)
        {
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            return this.IdString.Equals(other.IdString);
        }

        /// <summary>
        /// Uses the framework string hash, not the one behind Id, so the two values differ for the
        /// same object.
        /// </summary>
        public override int GetHashCode()
        {
            return IdString.GetHashCode();
        }

        private static int GetFNV1aHashCode(string str)
        {
            if (str == null)
            {
                return 0;
            }

            var len = str.Length;
            // Starts from the string length, then for each character XORs it in and multiplies by
            // 16777619, letting the product wrap in unchecked 32-bit arithmetic.
            var hash = len;
            for (int i = 0; i != len; ++i)
            {
                hash = unchecked((hash ^ str[i]) * 16777619);
            }

            return hash;
        }
    }
}
