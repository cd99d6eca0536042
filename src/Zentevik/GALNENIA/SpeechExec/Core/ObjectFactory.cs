using System;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Core
{
    /// <summary>
    /// Hands out one shared instance per type: a registered one, or one made with the type's
    /// parameterless constructor, public or not.
    /// </summary>
    public static class ObjectFactory
    {
        private static readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        /// <summary>
        /// Registers the instance under T, replacing an earlier one.
        /// </summary>
        public static void RegisterInstance<T>(T instance)
        {
            lock (_instances)
            {
                _instances[typeof(T)] = instance;
            }
        }

        /// <summary>
        /// Returns the registered instance of T, else a new one, which is registered for later calls
        /// when keep is true.
        /// </summary>
        public static T GetInstance<T>(bool keep = true)
        {
            lock (_instances)
            {
                object instance;
                if (_instances.TryGetValue(typeof(T), out instance))
                    return (T)instance;

                T created = (T)Activator.CreateInstance(typeof(T), true);
                if (keep)
                    _instances[typeof(T)] = created;
                return created;
            }
        }
    }
}
