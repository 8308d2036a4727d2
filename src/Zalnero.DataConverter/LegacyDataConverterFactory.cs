/*
 * Maps an integer module id to a new legacy converter for that module. The integer is cast to
 * ModuleId, and any id without a case returns null, including values outside the enum. Callers
 * must check for null before calling Convert. DPOAE and OTOREAD both take their converters from
 * the DPOAE namespace.
 */
using Zalnero.DataConverter.ClonedDependencies.Syrora.Interface.CommonDatabase;

namespace Zalnero.DataConverter
{
    internal static class LegacyDataConverterFactory
    {
        public static ILegacyDataConverter GetConverter(int moduleId)
        {
            switch ((ModuleId)moduleId)
            {
                case ModuleId.REM:
                    return new Zalnero.DataConverter.Rem.RemLegacyDataConverter();
                case ModuleId.HIT:
                    return new Zalnero.DataConverter.Hit.HitLegacyDataConverter();
                case ModuleId.AUD:
                    return new Zalnero.DataConverter.Aud.AudLegacyDataConverter();
                case ModuleId.ABRIS:
                    return new Zalnero.DataConverter.Abris.AbrisLegacyDataConverter();
                case ModuleId.DPOAE:
                    return new Zalnero.DataConverter.DPOAE.DpoaeLegacyDataConverter();
                case ModuleId.OTOREAD:
                    return new Zalnero.DataConverter.DPOAE.OtoReadLegacyDataConverter();
                case ModuleId.IMP:
                    return new Zalnero.DataConverter.Imp.ImpLegacyDataConverter();
            }

            return null;
        }
    }
}
