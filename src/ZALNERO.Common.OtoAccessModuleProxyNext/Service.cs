/*
 * Serves registered objects to connected callers. AddService, called from
 * ModuleWrapper.Initialize, fills two static tables: IMia databases by suite id and other services
 * by type. Every per-session Service instance therefore sees the same registrations. GetInstance
 * and GetInterface look values up and cast them to the requested type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ZALNERO.Common.DatabaseExtensions;
using ZALNERO.Common.MIA2;
using ZALNERO.Common.MIA2.Shell;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;
using System.ServiceModel;

namespace ZALNERO.Common.OtoAccessModuleProxyNext
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession,
        IncludeExceptionDetailInFaults = true)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    internal class Service : MarshalByRefObject, IGenericService
    {
        private static readonly
            Dictionary<Type, object> RegisteredObjects = new Dictionary<Type, object>();
        private static readonly
            Dictionary<string, object> RegisteredInstances = new Dictionary<string, object>();

        public void Ping()
        {
        }

        public T GetInstance<T>(string uniqueSuiteId)
        {
            Trace.WriteLine("GetInstance<T>(" + uniqueSuiteId + ") called");
            // An unknown suite id throws KeyNotFoundException; a registered value of another type
            // throws InvalidCastException.
            return (T)RegisteredInstances[uniqueSuiteId];
        }

        public T GetInterface<T>()
        {
            Trace.WriteLine("RegistredObjects = " + RegisteredObjects.Count + ", RegistredInstances = " + RegisteredInstances.Count);
            object service;
            // An unregistered type leaves service null, so a reference type T comes back as null.
            RegisteredObjects.TryGetValue(typeof(T), out service);
            return (T)service;
        }

        /// <summary>
        /// An IMia suite id must be unique, since Dictionary.Add throws on a repeat. Every other
        /// type keeps only its first registered value, and later ones are ignored.
        /// </summary>
        internal static void AddService(Type type, object value, string uniqueSuiteId = null)
        {
            if (type == typeof(IMia) && uniqueSuiteId != null)
            {
                RegisteredInstances.Add(uniqueSuiteId, value);
            }
            else if (!RegisteredObjects.ContainsKey(type))
            {
                RegisteredObjects.Add(type, value);
            }
        }
    }
}
