/*
 * Hands out a fresh ModuleRegistration behind IModuleRegistration, for callers to fill its
 * ModuleData and register.
 */
using SELDAVEX.Database.NoahDatabaseNext.Interfaces;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    public static class ModuleRegistrationFactory
    {
        /// <summary>
        /// A new, empty registration.
        /// </summary>
        public static IModuleRegistration Create()
        {
            return new ModuleRegistration();
        }
    }
}
