using System;
using System.Collections.Generic;

namespace ValneTix.Common
{
    /// <summary>
    /// Minimal service locator: maps an interface to the class that implements it.
    /// </summary>
    public static class IoC
    {
        /// <summary>
        /// Registers TImpl as the implementation of TInterface, replacing any earlier registration.
        /// A singleton is created on first Resolve and then shared; otherwise each Resolve creates
        /// a new instance.
        /// </summary>
        public static void Register<TImpl, TInterface>(bool singleton) where TImpl : TInterface
        {
            lock (s_lock)
            {
                s_types[typeof(TInterface)] = typeof(TImpl);
                s_singletons.Remove(typeof(TInterface));
                if (singleton)
                    s_singletons.Add(typeof(TInterface), null);
            }
        }

        public static T Resolve<T>()
        {
            lock (s_lock)
            {
                Type impl = s_types[typeof(T)];
                object instance;
                if (s_singletons.TryGetValue(typeof(T), out instance))
                {
                    if (instance == null)
                    {
                        instance = Activator.CreateInstance(impl, true);
                        s_singletons[typeof(T)] = instance;
                    }
                    return (T)instance;
                }
                return (T)Activator.CreateInstance(impl, true);
            }
        }

        private static readonly object s_lock = new object();
        private static readonly Dictionary<Type, Type> s_types = new Dictionary<Type, Type>();
        private static readonly Dictionary<Type, object> s_singletons = new Dictionary<Type, object>();
    }
}
