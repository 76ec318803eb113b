/*
 * Static registry holding one instance per exact type key T. Registering again replaces the
 * earlier instance, and Get returns null when nothing is registered under exactly that type.
 */
using System;
using System.Collections.Generic;

namespace LorneRo.Shared.ViewModel
{
    public static class Container
    {
        private static Dictionary<Type, Object> _registrations = new Dictionary<Type, Object>();

        public static void Register<T>(T instance) where T : class
        {
            _registrations[typeof(T)] = instance;
        }

        public static T Get<T>() where T : class
        {
            Object registration;
            if (_registrations.TryGetValue(typeof(T), out registration))
                return registration as T;

            return default(T);
        }

        public static void Unregister<T>()
        {
            _registrations.Remove(typeof(T));
        }
    }
}
