using System;
using System.Diagnostics;
using System.Linq;
using Unity;
using Unity.Lifetime;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.IoC
{
    /// <summary>
    /// A wrapper around the actual IoC container. The actual container is wrapped to avoid referencing 3rd party IoC libraries all over the place.
    /// For now it is static, but it could be changed to be non-static if we find a more advanced solution
    /// </summary>
    public static class IoCContainer
    {
        public static int RegistrationCount = 0;

        static IoCContainer()
        {
            IoC = new UnityContainer();
            // Registering the container in itself lets resolved types ask for IUnityContainer.
            IoC.RegisterInstance(IoC, new ContainerControlledLifetimeManager()); // register the container itself
        }

        public static void RegisterInstance<TInterface>(object instance)
        {
            IoC.RegisterInstance<TInterface>((TInterface) instance, new ContainerControlledLifetimeManager()); // 'new ContainerControlledLifetimeManager()' makes it singleton
            // Updated only here, so it counts registrations as of the last RegisterInstance,
            // including the container's own.
            RegistrationCount = IoC.Registrations.Count();
        }

        /// <summary>
        /// Resolution failures are traced and swallowed. Callers get default(T), which is null for
        /// reference types.
        /// </summary>
        public static T GetInstance<T>()
        {
            try
            {
                return IoC.Resolve<T>();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return default(T);
            }
        }

        private static readonly IUnityContainer IoC;
    }
}
