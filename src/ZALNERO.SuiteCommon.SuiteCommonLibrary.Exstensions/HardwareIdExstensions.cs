/*
 * Gives each HardwareId a display string and a picture taken from resource files. The static
 * constructor points EnumWrapper<HardwareId> at this library's resource manager before any
 * extension method here runs. HardwareText covers only a few ids and HardwareImage covers many,
 * and each has its own fallback for ids without a case.
 */
using System.Drawing;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Properties;
using Resources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions
{
    public static class HardwareIdExstensions
    {
        /// <summary>
        /// Runs once, before the first use of any member of this class, so wrappers created by the
        /// methods below already have the resource manager set.
        /// </summary>
        static HardwareIdExstensions()
        {
            // Uses this library's own Properties.Resources, not the aliased SuiteResources
            // Resources that HardwareText reads.
            EnumWrapper<HardwareId>.SetResourceManager(ZALNERO.SuiteCommon.SuiteCommonLibrary.Properties.Resources.ResourceManager);
        }

        /// <summary>
        /// Builds a new wrapper on every call and returns its ToString text.
        /// </summary>
        public static string EnumWrapperString(this HardwareId hardwareId)         { return new EnumWrapper<HardwareId>(hardwareId).ToString(); }
        public static EnumWrapper<HardwareId> GetEnumWrapper(this HardwareId hardwareId) { return new EnumWrapper<HardwareId>(hardwareId); }

        /// <summary>
        /// Returns a control label for a few ids. Both simulation variants share one text, and
        /// plain Simulation shares the no-hardware text with Disconnected.
        /// </summary>
        public static string HardwareText(this HardwareId hardwareId)
        {
            switch (hardwareId)
            {
                case HardwareId.Titan1:
                    return Resources.String_Titan_HardwareControl;
                case HardwareId.Lyra:
                    return Resources.String_Lyra_Hardwarecontrol;
                case HardwareId.Eclipse1:
                    return Resources.String_Eclipse_Hardwarecontrol;
                case HardwareId.SimulationException:
                case HardwareId.SimulationSignalGenerator:
                    return Resources.String_SimulationMode;
                case HardwareId.Simulation:
                case HardwareId.Disconnected:
                    return Resources.String_NoHardware_HardwareControl;
                default:
                    // Any other id, for example DunlopModule, gets an empty string rather than
                    // null.
                    return "";
            }
        }
        /// <summary>
        /// Maps an id to its product picture. Some ids share an image, for example Centaurus and
        /// CentaurusHandpiece.
        /// </summary>
        public static Image HardwareImage(this HardwareId hardwareId)
        {
            switch (hardwareId)
            {
                // DunlopModule gets the v2 image, which is a different resource from the one
                // Dunlop gets further down.
                case HardwareId.DunlopModule:
                    return Properties.HardwareImagesResource.AD226_v2;
                case HardwareId.WireSearchModule:
                    return Properties.HardwareImagesResource.AD629_200x100;
                case HardwareId.SmartOpDreamModule:
                    return Properties.HardwareImagesResource.AC40_1060_200x100;
                case HardwareId.Aquilla:
                    return Properties.HardwareImagesResource.AA222_New_200x100;
                case HardwareId.Aquilla2:
                    return Properties.HardwareImagesResource.AA222_New2_200x100;
                case HardwareId.Aquilla5:
                    return Properties.HardwareImagesResource.AA1200_200x100;
                case HardwareId.Terminus:
                    return Properties.HardwareImagesResource.AC33_200x100;
                case HardwareId.Cobra:
                    return Properties.HardwareImagesResource.AS216_px200x100;
                case HardwareId.Caiman:
                    return Properties.HardwareImagesResource.AT235_New_200x100;
                case HardwareId.Pegasus:
                    return Properties.HardwareImagesResource.AS608_200x100;
                case HardwareId.Dunlop:
                    return Properties.HardwareImagesResource.AD226_200x100;
                case HardwareId.Octopus:
                    return Properties.HardwareImagesResource.AD229e_200x100;
                case HardwareId.SmartOpDream:
                    return Properties.HardwareImagesResource.AC40_200x100;
                case HardwareId.Caiman3:
                    return Properties.HardwareImagesResource.AT235v3;
                case HardwareId.Titan1:
                    return Properties.HardwareImagesResource.Titan_200x100_new;
                case HardwareId.Affinity:
                    return Properties.HardwareImagesResource.Affinity_200x100;
                case HardwareId.Equinox:
                    return Properties.HardwareImagesResource.Equinox_200x100;
                case HardwareId.CentaurusAccessoryJaw:
                    return Properties.HardwareImagesResource.Callisto_200x100;
                case HardwareId.CentaurusAccessoryRetractor:
                    return Properties.HardwareImagesResource.MT10_in_MTP10;
                // Both ids fall through to the same image.
                case HardwareId.Centaurus:
                case HardwareId.CentaurusHandpiece:
                    return Properties.HardwareImagesResource.MT10_002;
                case HardwareId.Lyra:
                    return Properties.HardwareImagesResource.Lyra_lying200x100px;
                case HardwareId.Eclipse1:
                    return Properties.HardwareImagesResource.Eclipse_200x100;
                case HardwareId.Caiman4:
                    return Properties.HardwareImagesResource.Eagle;
                case HardwareId.PoleDetectionModule:
                    return Properties.HardwareImagesResource.AD528;
                // Both simulation variants show the combined disconnected/simulation picture,
                // while plain Simulation has its own image.
                case HardwareId.SimulationException:
                case HardwareId.SimulationSignalGenerator:
                    return Properties.HardwareImagesResource.Disconnected_Simulation;
                case HardwareId.Disconnected:
                    return Properties.HardwareImagesResource.Disconnected_200x100;
                case HardwareId.Simulation:
                    return Properties.HardwareImagesResource.Simulation;
                default:
                    // For an id with no case, execution breaks into an attached debugger; without
                    // a debugger, the call just returns the disconnected picture.
                    if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
                    return Properties.HardwareImagesResource.Disconnected_200x100;
            }
        }
    }
}
