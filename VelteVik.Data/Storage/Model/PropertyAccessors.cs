/*
 * Holds static lookup tables keyed by runtime Type: delegates that get or set values by property
 * name, and functions converting objects to and from strings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VelteVik.Data.Storage.Model
{
    public static partial class PropertyAccessors
    {
        /// <summary>
        /// The inner dictionary is keyed by property name.
        /// </summary>
        public static Dictionary<Type, Dictionary<string, Action<object, object>>> Setters;
        public static Dictionary<Type, Dictionary<string, Func<object, object>>> Getters;
        public static Dictionary<Type, Func<string, object>> Deserializers;
        public static Dictionary<Type, Func<object, string>> Serializers;

    }
}
