using System;
using System.Collections.Concurrent;

namespace BrireTo.SDK.TelvoTec.Core
{
    /// <summary>
    /// The services the translators are built with (the company and job mappers), registered by the
    /// app and handed out by type.
    /// </summary>
    public sealed class ServiceLocator
    {
        private readonly ConcurrentDictionary<Type, Func<object>> _factories =
            new ConcurrentDictionary<Type, Func<object>>();

        private ServiceLocator()
        {
        }

        public static ServiceLocator Instance { get; } = new ServiceLocator();

        /// <summary>
        /// Registers the one instance handed out for T, replacing an earlier registration.
        /// </summary>
        public void Register<T>(T instance) where T : class
        {
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }

            _factories[typeof(T)] = () => instance;
        }

        /// <summary>
        /// Registers a factory called for each Get of T, replacing an earlier registration.
        /// </summary>
        public void Register<T>(Func<T> factory) where T : class
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            _factories[typeof(T)] = factory;
        }

        public bool IsRegistered<T>() where T : class
        {
            return _factories.ContainsKey(typeof(T));
        }

        /// <summary>
        /// The service registered for T; throws InvalidOperationException when none is.
        /// </summary>
        public T Get<T>() where T : class
        {
            if (!_factories.TryGetValue(typeof(T), out var factory))
            {
                throw new InvalidOperationException($"No {typeof(T).Name} is registered with the service locator.");
            }

            return (T)factory();
        }
    }
}
