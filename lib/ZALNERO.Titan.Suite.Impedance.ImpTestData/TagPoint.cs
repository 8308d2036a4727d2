using System;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// A marker set on an ESRT curve: where it stands, its number and name, and the stimulus amplitude
    /// and pulse length noted with it. A value type, so a copy taken from a list is changed apart from
    /// the list.
    /// </summary>
    public struct TagPoint
    {
        public XYPoint Point;
        public string Name;
        public int Index;
        public Guid Id;
        public string Amplitude;
        public string PulseLength;
    }
}
