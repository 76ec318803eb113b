namespace VelteVik.Common
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Marks a property as depending on the named properties; GetDependantsForProperty looks these
    /// up per type.
    /// </summary>
    public class DependsOnAttribute : Attribute
    {
        private HashSet<string> _propertyNames;

        /// <summary>
        /// Concurrent, so two threads that miss on one key at once both build the list and the last
        /// write wins; both lists hold the same names.
        /// </summary>
        private static IDictionary<string, List<string>> DependantsCache = new ConcurrentDictionary<string, List<string>>();

        public static List<string> GetDependantsForProperty(Type type, string propertyName)
        {
            // build a key for the dependants cache.
            string dependantsKey = type.FullName + "." + propertyName;
            List<string> dependantPropertyNames;

            // if we have a cache miss generate the list again.
            if (!DependantsCache.TryGetValue(dependantsKey, out dependantPropertyNames))
            {
                // GetRuntimeProperties includes inherited properties; a property without the
                // attribute yields null and is left out.
                dependantPropertyNames = type.GetRuntimeProperties()
                            .Where(item => item?.GetCustomAttribute<DependsOnAttribute>()?.DependsOn(propertyName) == true)
                            .Select(item => item.Name)
                            .ToList();

                // cache the value so we don't go through the very slow GetCustomAttribute again
                DependantsCache[dependantsKey] = dependantPropertyNames;
            }

            // Every caller gets the cached list itself, so it must not be changed.
            return dependantPropertyNames;
        }
        
        public DependsOnAttribute(params string[] propertyNames)
        {
            _propertyNames = new HashSet<string>(propertyNames);
        }

        public bool DependsOn(string property)
        {
            return _propertyNames.Contains(property);
        }
    }

}
