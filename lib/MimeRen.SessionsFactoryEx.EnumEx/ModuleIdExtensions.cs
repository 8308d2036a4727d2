namespace MimeRen.SessionsFactoryEx.EnumEx
{
    internal static class ModuleIdExtensions
    {
        /// <summary>
        /// The Noah converters' module id of a database module id: the module's number (bits 16 to 23),
        /// so module variants (AS_TEOAE) map to their module (TEOAE).
        /// </summary>
        internal static SoltaRia.Enums.ModuleId SwitchDomain(this SELDAVEX.Common.DatabaseInterface.ModuleId moduleId)
        {
            return (SoltaRia.Enums.ModuleId)((int)moduleId & 0x00FF0000);
        }
    }
}
