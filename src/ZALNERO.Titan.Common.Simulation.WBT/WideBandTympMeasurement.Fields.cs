/*
 * Declares the fields that hold the selected tympanometry frequency, the post-measurement pressure
 * mode and value, the save-curve and auto-run flags, and the running maximum compliance with the
 * pressure where it was seen for each tracked value.
 */
using ZALNERO.Titan.Common.Simulated;
using ZALNERO.Common.GeneralCommunication;
using ZALNERO.Common.GeneralCommunication.Frame;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.GeneralHardware.ViewModel;
using Microsoft.Win32;
using System.Windows;
using Syrora.Compress;

namespace ZALNERO.Titan.Common.Simulation.WBT
{
    internal partial class WideBandTympMeasurement : MeasurementBase, IWideBandTympMeasurement, IMeasurement
    {
        private WideBandTympFrequency tympFrequency;
        private PostMeasurementPressureMode postPressureMode;
        private double postPressure;
        private bool saveCurve;
        private bool autoRun;
        private double tpp226, tpp678, tpp800, tpp1000, tppRes, tppAbs;
        /// <summary>
        /// DoMeasurement replaces a currentMax value only when a strictly larger value arrives, and
        /// writes that step's pressure into the matching tpp field.
        /// </summary>
        private double currentMax226, currentMax678, currentMax800, currentMax1000, currentMaxRes, currentMaxAbs;
    }
}
