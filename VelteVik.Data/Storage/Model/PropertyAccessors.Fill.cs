/*
 * Once, on first use of the class, builds per-type tables of property setters, getters and JSON
 * converters for the concrete Entity subclasses in the entity assembly. Later lookups read these
 * tables by type and property name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VelteVik.Common;

namespace VelteVik.Data.Storage.Model
{
    public static partial class PropertyAccessors
    {
        /// <summary>
        /// Fills the accessors for every entity type of this assembly: property setters and getters by property name
        /// (the properties the state container maps JSON onto), and JSON (de)serializers used to clone entities.
        /// </summary>
        static PropertyAccessors()
        {
            Setters = new Dictionary<Type, Dictionary<string, Action<object, object>>>();
            Getters = new Dictionary<Type, Dictionary<string, Func<object, object>>>();
            Deserializers = new Dictionary<Type, Func<string, object>>();
            Serializers = new Dictionary<Type, Func<object, string>>();

            // Only non-abstract, non-generic classes deriving from Entity in Entity's own assembly
            // get entries.
            var entityTypes = typeof(Entity).GetTypeInfo().Assembly.DefinedTypes
                .Where(item => item.IsClass && !item.IsAbstract && !item.ContainsGenericParameters && item.IsSubclassOf(typeof(Entity)))
                .Select(item => item.AsType());

            foreach (var type in entityTypes)
            {
                var setters = new Dictionary<string, Action<object, object>>();
                var getters = new Dictionary<string, Func<object, object>>();
                // Indexers and write-only properties are left out, because each entry needs a
                // parameterless getter.
                foreach (var prop in type.GetCachedRuntimeProperties().Where(item => item.GetMethod != null && item.GetIndexParameters().Length == 0))
                {
                    // When two properties share a name, the first one listed keeps its entries and
                    // later ones are ignored.
                    if (!setters.ContainsKey(prop.Name))
                    {
                        // Get-only properties still get a setter entry, and calling it throws from
                        // PropertyInfo.SetValue.
                        setters[prop.Name] = prop.SetValue;
                        getters[prop.Name] = prop.GetValue;
                    }
                }
                Setters[type] = setters;
                Getters[type] = getters;
                // The lambda captures this iteration's type, so each entry deserializes into its
                // own entity type.
                Deserializers[type] = json => JsonConvert.DeserializeObject(json, type);
                Serializers[type] = @object => JsonConvert.SerializeObject(@object);
            }
        }
    }
}
