// Stand-in for MvvmCross.Platform (the static Mvx facade) and MvvmCross.Platform.IoC: one
// process-wide IoC container with instance, lazy and per-resolve registrations and constructor
// injection. A later registration for the same interface replaces the earlier one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        public static TService Resolve<TService>() where TService : class
        {
            return (TService)MvxSimpleIoCContainer.Instance.Resolve(typeof(TService));
        }

        public static bool CanResolve<TService>() where TService : class
        {
            return MvxSimpleIoCContainer.Instance.CanResolve(typeof(TService));
        }

        public static void RegisterSingleton<TInterface>(TInterface service) where TInterface : class
        {
            MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => service);
        }

        public static void LazyConstructAndRegisterSingleton<TInterface>(Func<TInterface> constructor)
            where TInterface : class
        {
            var lazy = new Lazy<object>(() => constructor(), LazyThreadSafetyMode.ExecutionAndPublication);
            MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => lazy.Value);
        }

        public static void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            MvxSimpleIoCContainer.Instance.Register(typeof(TInterface), () => IocConstruct(typeof(TType)));
        }

        public static T IocConstruct<T>() where T : class
        {
            return (T)IocConstruct(typeof(T));
        }

        public static object IocConstruct(Type type)
        {
            return MvxSimpleIoCContainer.Instance.IocConstruct(type);
        }
    }
}

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer
    {
        private static MvxSimpleIoCContainer _instance = new MvxSimpleIoCContainer();
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

        public static MvxSimpleIoCContainer Instance => _instance;

        /// <summary>Starts over with an empty container.</summary>
        public static void Initialize()
        {
            // Each call discards every registration, while MvvmCross's Initialize returns the
            // container that already exists.
            _instance = new MvxSimpleIoCContainer();
        }

        public void Register(Type type, Func<object> resolver)
        {
            lock (_resolvers)
                _resolvers[type] = resolver;
        }

        public bool CanResolve(Type type)
        {
            lock (_resolvers)
                return _resolvers.ContainsKey(type);
        }

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_resolvers)
            {
                if (!_resolvers.TryGetValue(type, out resolver))
                    throw new InvalidOperationException("Failed to resolve type " + type.FullName);
            }
            return resolver();
        }

        /// <summary>
        /// Builds the type through the public constructor with the most parameters that can all
        /// be resolved from the container.
        /// </summary>
        public object IocConstruct(Type type)
        {
            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType)));
            if (constructor == null)
                throw new InvalidOperationException("No constructor of " + type.FullName + " can be satisfied");
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            return constructor.Invoke(arguments);
        }
    }

    public static class MvxTypeExtensions
    {
        public class ServiceTypeAndImplementationTypePair
        {
            public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
            {
                ServiceTypes = serviceTypes;
                ImplementationType = implementationType;
            }

            public List<Type> ServiceTypes { get; private set; }
            public Type ImplementationType { get; private set; }
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        {
            return types.Where(t => t.Name.EndsWith(endingWith));
        }

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        {
            return types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));
        }

        /// <summary>One lazily constructed instance per type, registered under each of its interfaces.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs.Where(p => p.ServiceTypes.Any()))
            {
                var implementationType = pair.ImplementationType;
                var lazy = new Lazy<object>(() => Mvx.IocConstruct(implementationType),
                    LazyThreadSafetyMode.ExecutionAndPublication);
                foreach (var serviceType in pair.ServiceTypes)
                    MvxSimpleIoCContainer.Instance.Register(serviceType, () => lazy.Value);
            }
        }
    }
}
