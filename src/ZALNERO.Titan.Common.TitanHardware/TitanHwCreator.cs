/*
 * Static factory that hands out IGeneralHardware instances. It can create a TitanHardware with a
 * connection type (PcControlled if none is given), a TitanHardware built from a pid, or a
 * SimulatedHardware. It also holds one data path shared by all callers, which the static
 * constructor sets before first use.
 */
using ZALNERO.Common.GeneralHardware; 
using ZALNERO.Titan.Common.Simulated;
using System;

namespace ZALNERO.Titan.Common.TitanHardware
{
    /// <summary> Create appropriate Titan Hardware </summary>
    public static class TitanHwCreator
    {
        static TitanHwCreator()
        {
            // The path is the machine-wide common application data folder with fixed subfolders
            // appended, ending in a backslash. Setting DataPath replaces it for every caller.
            dataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Evrovex\\Titan Suite\\";
        }

        private static string dataPath;
        public static string DataPath
        {
            get
            {
                return dataPath;
            }

            set
            {
                dataPath = value;
            }
        }

        /// <summary> Create partner hardware </summary>
        public static IGeneralHardware CreateHardware(PcConnectionType pcConnectionType = PcConnectionType.PcControlled)
        {
            return new TitanHardware() { PcConnectionType = pcConnectionType };
        }

        /// <summary> Create independent hardware </summary>
        public static IGeneralHardware CreateHardware(int pid)
        {
            return new TitanHardware(pid);
        }

        /// <summary> Create a simulated hardware </summary>
        public static IGeneralHardware CreateSimulatedHardware()
        {
            return new SimulatedHardware();
        }

    }
}
