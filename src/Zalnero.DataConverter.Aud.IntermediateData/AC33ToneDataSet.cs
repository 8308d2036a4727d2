/*
 * Parses a fixed-layout character buffer from an instrument, where each level is two hex
 * characters, into tone curves held by the ToneDataSet base. Load and LoadFF first store the
 * buffer in rawData, which GetDBFromPositionInDataString reads. They then call SendEventsForAC33
 * twice per curve: once with a null ToneData just to count readable values, and again with the
 * ToneData from GetToneData only if that count is positive. Threshold passes add TonePoints.
 * Masking passes run afterwards and set IntensityMasked on points already present at the same
 * frequency.
 */
using Zalnero.DataConverter.ClonedDependencies.GeneralSuiteAndModulesInterfaces;
using System;
using System.Diagnostics;

namespace Zalnero.DataConverter.Aud.IntermediateData
{
    internal class AC33ToneDataSet : ToneDataSet
    {
        /// <summary>
        /// Maps a frequency row, in AC33TestFrequencies order, and a column 0 to 3 to a
        /// two-character slot in rawData. Columns 0 and 1 cover slots 0 to 21, and columns 2 and 3
        /// cover slots 22 to 41. A -1 marks a frequency with no slot, which here is 125 Hz in
        /// columns 2 and 3.
        /// </summary>
        private int[,] AC33ConversionTable;
        /// <summary>
        /// Each index here is the row index into AC33ConversionTable, so both must keep 11 entries
        /// in matching order.
        /// </summary>
        private int[] AC33TestFrequencies;

        /// <summary>
        /// Set by Load or LoadFF. The position parser reads this field rather than the code
        /// argument, so it must be assigned before any SendEventsForAC33 call.
        /// </summary>
        private char[] rawData;

        internal AC33ToneDataSet()
        {
            // Left
            // a-version: L, AC
            // b-version: L, AC, Mask
            // c-version, L, BC
            // d-version, L, BC, MaskFreq

            // Right
            // e-version; R, AC
            // f-version; R, AC, Mask
            // g-version; R, BC
            // h-version; R, BC, Mask

            //
            // SH5			SH Ver 5	AC33 and corresponds approx. to spreadsheet columns AG and AH. L & R hearing level, AC and BC in .SH5.
            // AH5			SH Ver 5	AC33 and corresponds approx. to spreadsheet columns AQ and AR. Masking level, L & R ear, AC and BC  in .SH5.
            //
            AC33ConversionTable = new int[,]
                                { {0, 11,	-1, -1},
                                {  1, 12, 22, 32},
                                {  2, 13, 23, 33},
                                {  3, 14, 24, 34},
                                {  4, 15, 25, 35},
                                {  5, 16, 26, 36},
                                {  6, 17, 27, 37},
                                {  7, 18, 28, 38},
                                {  8, 19, 29, 39},
                                {  9, 20, 30, 40},
                                { 10, 21, 31, 41} };
            AC33TestFrequencies = new int[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
        }
        /// <summary>
        /// Shorthand for the iFF 0 case, where side and conduction choose the column.
        /// </summary>
        private int SendEventsForAC33(ToneData td, char[] code, bool bRightSide, bool bBone, bool bMasking)
        {
            return SendEventsForAC33(td, code, bRightSide, bBone, bMasking, 0);
        }
        /// <summary>
        /// Returns how many listed frequencies yield a readable value; with td null it only counts.
        /// For iFF 0, bRightSide and bBone pick the column: left AC 0, right AC 1, left BC 2, right
        /// BC 3. For iFF 1 or 2 the column is 0 or 1 without masking and 2 or 3 with masking. Any
        /// other iFF leaves column 0.
        /// </summary>
        private int SendEventsForAC33(ToneData td, char[] code, bool bRightSide, bool bBone, bool bMasking, int iFF)
        {
            int count = 0;

            int conversionTablePointer = 0;
            if (iFF == 0)
            {
                if (!bRightSide && !bBone)
                    // Left AC33
                    conversionTablePointer = 0;
                else if (bRightSide && !bBone)
                    // Right AC33
                    conversionTablePointer = 1;
                else if (!bRightSide && bBone)
                    // Left BC33
                    conversionTablePointer = 2;
                else if (bRightSide && bBone)
                    // Right BC33
                    conversionTablePointer = 3;
            }
            else if ((iFF == 1) && !bMasking)
                // Left FF33
                conversionTablePointer = 0;
            else if ((iFF == 2) && !bMasking)
                // Right FF33
                conversionTablePointer = 1;
            else if ((iFF == 1) && bMasking)
                conversionTablePointer = 2;
            else if (iFF == 2)
            {
                if (bMasking)
                    // Right FF33 Masking
                    conversionTablePointer = 3;
            }

            int testFreqCount = 0;
            foreach (int freq in AC33TestFrequencies)
            {
                int iPos = AC33ConversionTable[testFreqCount, conversionTablePointer];
                // Only iFF 0 masking shifts by 42, into slots 42 to 83. For example, left BC
                // masking at 1000 Hz reads slot 25 + 42 = 67, which is characters 134 and 135.
                // Free-field masking uses columns 2 and 3 unshifted.
                if (bMasking && iFF == 0 && iPos != -1)
                    iPos += 42;

                if (iPos != -1)
                {
                    int hlDb;
                    bool bIsPos = GetDBFromPositionInDataString(iPos, out hlDb);
                    if (bIsPos)
                    {
                        if (td != null)
                        {
                            // Masking never creates points. It needs a threshold point at that
                            // frequency already in the curve; otherwise the value is dropped but
                            // still counted.
                            if (bMasking)
                            {
                                TonePoint tp = td.GetFrequency(freq);
                                if (tp != null)
                                    tp.IntensityMasked = hlDb;
                            }
                            else
                                td.Curve.Add(new TonePoint(freq, hlDb, int.MinValue, ThresholdStatus.Heard));
                        }
                        // Counted whether or not td is null, so the counting pass and the filling
                        // pass agree.
                        count++;
                    }
                }
                testFreqCount++;
            }
            return count;
        }

        /// <summary>
        /// Reads slot iPos as characters 2*iPos and 2*iPos+1 and converts the hex pair to a level
        /// of 120 minus its value; for example, "1E" is 30, giving 90. Returns false for "--" or
        /// for text that is not valid hex, leaving outDBValue at 0.
        /// </summary>
        private bool GetDBFromPositionInDataString(int iPos, out int outDBValue)
        {
            outDBValue = 0;
            int iIntVal;
            // This step is outside the try, so a buffer shorter than 2*iPos+2 characters throws
            // here. Load reaches slot 83 and so needs 168 characters; LoadFF reaches slot 41 and
            // needs 84.
            string sBy2values = new string(rawData, 2 * iPos, 2);
            if (sBy2values == "--")
            {
                return false;
            }
            try
            {
                iIntVal = System.Convert.ToInt32(sBy2values, 16);
                outDBValue = 120 - iIntVal;
            }
            catch (Exception)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Runs eight passes: AC and BC thresholds for each ear, then masking for the same four
        /// curves. The order matters, because masking passes only update points added by the
        /// earlier threshold passes. A null buffer leaves everything unchanged.
        /// </summary>
        internal override void Load(char[] fromInstrument)
        {
            if (fromInstrument == null)
                return;

            rawData = fromInstrument;
            Trace.WriteLine("send events for : left");


            // Counting pass with a null td; the curve is requested from GetToneData only if at
            // least one value parses.
            if (this.SendEventsForAC33(null, fromInstrument, false, false, false) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, false, false, false);
            }
            if (this.SendEventsForAC33(null, fromInstrument, true, false, false) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, true, false, false);
            }

            if (this.SendEventsForAC33(null, fromInstrument, false, true, false) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.BC, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, false, true, false);
            }
            if (this.SendEventsForAC33(null, fromInstrument, true, true, false) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.BC, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, true, true, false);
            }

            // Masking passes request the same AC or BC HL curve as above and gate on the count of
            // masking slots.
            if (this.SendEventsForAC33(null, fromInstrument, false, false, true) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, false, false, true);
            }
            if (this.SendEventsForAC33(null, fromInstrument, true, false, true) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.AC, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, true, false, true);
            }
            if (this.SendEventsForAC33(null, fromInstrument, false, true, true) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.BC, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, false, true, true);
            }
            if (this.SendEventsForAC33(null, fromInstrument, true, true, true) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.BC, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, true, true, true);
            }
        }
        /// <summary>
        /// Free-field variant. As the GetToneData calls show, iFF 1 reads column 0 into the
        /// right-ear FF curve and iFF 2 reads column 1 into the left-ear FF curve. The side and
        /// bone flags stay false throughout.
        /// </summary>
        internal void LoadFF(char[] fromInstrument)
        {
            if (fromInstrument == null)
                return;

            rawData = fromInstrument;

            bool bRightSide = false;
            bool bBone = false;
            bool bMasking = false;
            if (this.SendEventsForAC33(null, fromInstrument, bRightSide, bBone, bMasking, 1) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.FF, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, bRightSide, bBone, bMasking, 1);
            }
            if (this.SendEventsForAC33(null, fromInstrument, bRightSide, bBone, bMasking, 2) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.FF, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, bRightSide, bBone, bMasking, 2);
            }

            // These passes gate on the non-masking count from columns 0 and 1. They then write
            // masking values from columns 2 and 3, slots 22 to 41, onto the FF points added above.
            if (this.SendEventsForAC33(null, fromInstrument, bRightSide, bBone, bMasking, 1) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Right, THCondidtion.Unaided, ConductionTypes.FF, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, bRightSide, bBone, true, 1);
            }
            if (this.SendEventsForAC33(null, fromInstrument, bRightSide, bBone, bMasking, 2) > 0)
            {
                ToneData td = this.GetToneData(EarSide.Left, THCondidtion.Unaided, ConductionTypes.FF, SubMeasurementTypes.HL);
                this.SendEventsForAC33(td, fromInstrument, bRightSide, bBone, true, 2);
            }
        }
    }
}
