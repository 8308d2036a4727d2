/*
 * Reads the stored calibration dates from the device and derives when the next calibration is due.
 * LastCalibrationDate sends one read command and then pulls up to three UInt32 values from the
 * same reply in order, converting each with TitanHardware.ReadRawDate. NextCalibrationDate is
 * computed from that result on every get.
 */
using System;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class CalibrationInformation : ICalibrationInformation
    {
        private IHardware hardware;

        public CalibrationInformation(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region ICalibrationInformation Members

        public DateTime LastCalibrationDate
        {
            get
            {
                Parameters param = new Parameters();
                hardware.Communication.SendCommand((ushort)Command.GetTimeOfCalibration, ref param); // Read Date
                // If no date can be read, 1980-01-01 is returned.
                DateTime date = new DateTime(1980, 1, 1);
                try 
                {
                    // If reading or converting the first value throws, date keeps the 1980
                    // default.
                    date = TitanHardware.ReadRawDate(param.Read<UInt32>());
                }
                catch (Exception)	
                {}
                // Up to three stored dates are read; the earliest one after the year 2000 wins,
                // and a read that fails is skipped.
                try
                {
                    DateTime date2 = TitanHardware.ReadRawDate(param.Read<UInt32>());
                    // Example: if date is 2015-03-01 and date2 is 2014-06-01, date2 is earlier and
                    // after 2000, so it replaces date. If date is still the 1980 default, any
                    // date2 after 2000 replaces it, even a later one.
                    if((date2 < date || date.Year <= 2000) && date2.Year > 2000)
                        date = date2;
                }
                catch (Exception)	
                {}
                try 
                {
                    DateTime date3 = TitanHardware.ReadRawDate(param.Read<UInt32>());
                    if((date3 < date || date.Year <= 2000) && date3.Year > 2000)
                        date = date3;
                }
                catch (Exception)	
                {}
                // If the first value converts to a year at or before 2000 and no later value
                // qualifies, that first value is returned unchanged.
                return date;

            }
        }

        public DateTime NextCalibrationDate
        {
            get
            {
                // The calibration interval is fixed at one year after the last calibration.
                return LastCalibrationDate.AddYears(1);
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string CalibrationContact
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion
    }
}
