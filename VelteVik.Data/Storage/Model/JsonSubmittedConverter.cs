using Newtonsoft.Json;

namespace VelteVik.Data.Storage.Model
{
    /// <summary>
    /// A property converter whose value goes into a submitted transaction under <see cref="PropertyName"/> instead of the property's JSON name.
    /// </summary>
    public abstract class JsonSubmittedConverter : JsonConverter
    {
        /// <summary>
        /// Each subclass supplies the single key used in submitted JSON.
        /// </summary>
        public abstract string PropertyName { get; }
    }
}
