namespace SELDAVEX.Database.NoahDatabaseNext.Interfaces
{
    /// <summary>
    /// What a module registers with Noah: name, ids, program, button image library and version.
    /// </summary>
    public class ModuleRegistrationData
    {
        public string ModuleName { get; set; }

        public int ManufacturerId { get; set; }

        public int ManufacturerModuleId { get; set; }

        public string ExePath { get; set; }

        public string ButtonDLLPath { get; set; }

        public string Version { get; set; }
    }
}
