using System.Windows;
using ZALNERO.Common.GeneralHardware.IACommunication;
using ZALNERO.Common.GeneralHardware.ViewModel;

namespace ZALNERO.Common.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The wide band tymp measurement of an instrument.
    /// </summary>
    public interface IWideBandTympMeasurement : IMeasurement
    {

    }
}
