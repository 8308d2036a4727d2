/*
 * Simulates the hardware setup with no stored state. The only readable values are the MCU and DSP
 * versions, and both come back as the fixed string "Simulation", so Load has nothing to read.
 */
using ZALNERO.Common.GeneralHardware.Auxiliary;
using System;
using System.Collections.Generic;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation
{
    class HardwareSetup : IHardwareSetup
    {
        public IDictionary<string, Type> ValueTypes => throw new Exception("The method or operation is not implemented.");

        public object this[string name]
        {
            get
            {
                // Names match exactly and case-sensitively, so "mcuversion", any other name or a
                // null name falls to the default branch and throws NotSupportedException.
                switch (name)
                {
                    case "MCUVersion":
                        return "Simulation";

                    case "DSPVersion":
                        return "Simulation";

                    default:
                        throw new NotSupportedException("The value name is not supported by IHardwareSetup");
                }
            }
            set => throw new Exception("The method or operation is not implemented.");
        }

        public void Load()
        {
        }

        public void Save()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
