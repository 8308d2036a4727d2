/*
 * Sorts HardwareId values into groups using fixed switch and if lists. Maps ModuleId values to the
 * modules a device licenses, to database GeneralTypes and to MeasurementGroup values.
 * CanChangeLicense builds on IsLegacy, and FilterByHardwareSupport builds on LicenceModules, so
 * these lists change together when a device is added. The boolean classifiers give a fixed answer
 * for unlisted ids, but LicenceModules and both ModuleId mappers throw for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.License.Enumerators;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.SuiteCommon.SuiteLogic.Exstensions
{
  public static class HardwareIdExstensions
  {
    /// <summary>
    /// Legacy hardware does not have a serial number
    /// </summary>
    public static bool IsLegacy(this HardwareId hardwareId)
    {
      switch (hardwareId)
      {
        case HardwareId.Aa1200Usb:
        case HardwareId.Aa222Usb:
        case HardwareId.Aa222v2Usb:
        case HardwareId.Ac40Usb:
        case HardwareId.Ac40v2Usb:
        case HardwareId.Ad226Usb:
        case HardwareId.Ad226v2Usb:
        case HardwareId.Ad229Usb:
        case HardwareId.Ad629v2Usb:
        case HardwareId.At235Usb:
        case HardwareId.At235v2Usb:
          return true;
        case HardwareId.Aa222v2DebugUsb:
          return false;
        default:
          return false;
      }
    }

    public static bool IsUSB(this HardwareId hardwareId)
    {
      // Returns false for the same eleven ids that IsLegacy returns true for. Aa222v2DebugUsb and
      // every other unlisted id fall to the default and give true.
      switch (hardwareId)
      {
        case HardwareId.Aa1200Usb:
        case HardwareId.Aa222Usb:
        case HardwareId.Aa222v2Usb:
        case HardwareId.Ac40Usb:
        case HardwareId.Ac40v2Usb:
        case HardwareId.Ad226Usb:
        case HardwareId.Ad226v2Usb:
        case HardwareId.Ad229Usb:
        case HardwareId.Ad629v2Usb:
        case HardwareId.At235Usb:
        case HardwareId.At235v2Usb:
          return false;
        default:
          return true;
      }
    }

    /// <summary>
    /// Ids that SkipFakeModules and IsFakeModule treat as placeholders rather than real modules.
    /// Contains does a linear scan over the three entries.
    /// </summary>
    private static IEnumerable<ModuleId> FakeModules { get; } = new List<ModuleId> { ModuleId.Empty, ModuleId.SN3003PFIT, ModuleId.NoahLink };
    public static bool IsFakeModule(this ModuleId moduleId) { return FakeModules.Contains(moduleId); }
    /// <summary>
    /// The filter is deferred, so the predicate runs only when the result is enumerated. Input
    /// order and duplicates are kept.
    /// </summary>
    public static IEnumerable<ModuleId> SkipFakeModules(this IEnumerable<ModuleId> moduleIds) { return moduleIds.Where(x => !FakeModules.Contains(x)); }
    /// <summary>
    /// Keeps the modules that the hardware also licenses, without duplicates, in the order of
    /// moduleIds. Example: {Pta, Speech, Pta} with AS01 gives {Pta}. LicenceModules is an iterator,
    /// so an unlisted hardware id throws only when the result is enumerated, not at this call.
    /// </summary>
    public static IEnumerable<ModuleId> FilterByHardwareSupport(this IEnumerable<ModuleId> moduleIds, HardwareId hardwareId) { return moduleIds.Intersect(hardwareId.LicenceModules()); }

    public static IEnumerable<ModuleId> LicenceModules(this HardwareId hardwareId)
    {
      // Each case yields its modules in a fixed order and then stops with yield break. The body
      // runs only on enumeration, so the default ArgumentException appears at the first MoveNext.
      switch (hardwareId)
      {
        case HardwareId.AD629V2:
        case HardwareId.AD229:
        case HardwareId.AD226v2:
        case HardwareId.Audiometer:
          yield return ModuleId.Pta;
          yield break;
        case HardwareId.AM256:
          yield return ModuleId.Fitting;
          yield return ModuleId.Impedance;
          yield return ModuleId.Speech;
          yield return ModuleId.Otoscope;
          yield break;
        case HardwareId.VideoOtoscope:
        case HardwareId.VideoOtoscopeV2:
          yield return ModuleId.Speech;
          yield return ModuleId.Otoscope;
          yield break;
        case HardwareId.AS01:
        case HardwareId.AA222v2:
        case HardwareId.AS08:
        case HardwareId.AM218:
          yield return ModuleId.Pta;
          yield return ModuleId.HighFrequency;
          yield return ModuleId.Hints;
          yield break;
        case HardwareId.At901:
        case HardwareId.At902:
          yield return ModuleId.Pta;
          yield return ModuleId.Impedance;
          yield break;
        default:
          throw new ArgumentException("Add the hardware to the switch case");
      }
    }

    public static bool IsSimulated(this HardwareId hardwareId)
    {
      // Only these four simulator ids count; any other id is false.
      if (hardwareId == HardwareId.AudSimulator) return true;
      if (hardwareId == HardwareId.ImpSimulator) return true;
      if (hardwareId == HardwareId.Bluetooth1Simulator) return true;
      if (hardwareId == HardwareId.Bluetooth2Simulator) return true;
      return false;
    }

    /// <summary>
    /// Check if the hardware can use PC Controlled Mode
    /// </summary>
    public static bool CanUsePcControlledMode(this HardwareId hardwareId)
    {
      switch (hardwareId)
      {
        case HardwareId.AD629V2:
        case HardwareId.AD229:
        case HardwareId.AD226v2:
          return true;
        default:
          return false;
      }
    }

    public static bool IsBlackBox(this HardwareId hardwareId)
    {
      // The AS01, AS08, AM218 and AA222v2 group of LicenceModules, plus PureToneAudiometer, which
      // LicenceModules does not list.
      if (hardwareId == HardwareId.PureToneAudiometer) return true;
      if (hardwareId == HardwareId.AS01) return true;
      if (hardwareId == HardwareId.AS08) return true;
      if (hardwareId == HardwareId.AM218) return true;
      if (hardwareId == HardwareId.AA222v2) return true;
      return false;
    }

    public static bool CanChangeLicense(this HardwareId hardwareId)
    {
      // Refuses legacy ids and the debug USB id. Any other id, including one not listed anywhere,
      // is allowed.
      if (IsLegacy(hardwareId)) return false;
      if (hardwareId == HardwareId.Aa222v2DebugUsb) return false;
      return true;
    }
  }

  public static class ModuleIdExtensions
  {
    public static GeneralTypes ToGeneralTypes(this ModuleId moduleId)
    {
      // Only four modules map to a GeneralTypes value. Any other value throws
      // ArgumentOutOfRangeException naming the parameter.
      switch (moduleId)
      {
        case ModuleId.Impedance:
          return GeneralTypes.TympanometerCombined;
        case ModuleId.Fitting:
          return GeneralTypes.FittingCombined;
        case ModuleId.Speech:
          return GeneralTypes.AudiometerCombined;
        case ModuleId.Otoscope:
          return GeneralTypes.VisiblePartOfEarCombined;
        default:
          throw new ArgumentOutOfRangeException(nameof(moduleId));
      }
    }

    public static MeasurementGroup ToMeasurementGroup(this ModuleId moduleId)
    {
      // Maps eight modules, Empty included; any value not listed throws
      // ArgumentOutOfRangeException.
      switch (moduleId)
      {
        case ModuleId.Impedance:
          return MeasurementGroup.Tympanometry;
        case ModuleId.Fitting:
          return MeasurementGroup.FittingProperty;
        case ModuleId.Speech:
          return MeasurementGroup.Speech;
        case ModuleId.Otoscope:
          return MeasurementGroup.Otoscope;
        case ModuleId.DPOAE:
          return MeasurementGroup.OAE;
        case ModuleId.TEOAE:
          return MeasurementGroup.TEOAE;
        case ModuleId.ABRIS:
          return MeasurementGroup.ABRIS;
        case ModuleId.Empty:
          return MeasurementGroup.Empty;
        default:
          throw new ArgumentOutOfRangeException(nameof(moduleId));
      }
    }
  }
}
