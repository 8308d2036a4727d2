/*
 * Converts target curves and a fitting prescription, both loaded from one XML document, into
 * TargetCurve records for the REM module. FillTargets loads the data, FillHimsaTargetCurves ranks
 * the curves and fills up to three leading slots of the caller's array, and FillHimsaTargetCurve
 * builds each record. The TargetExtensions methods map prescription type, reserve gain and hearing
 * aid style to their codes, and scale decibel values by ten. Errors are logged rather than thrown,
 * so callers can receive a partly filled array or default records.
 */
using Syrora.Noah.Base.Internal;
using SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.DataStubs;
using SoltaRia.Data.Himsa.Rem.ProprietaryTargetReaders;
using SoltaRia.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders;

namespace SoltaRia.Data.Himsa.Rem.Format200
{
    internal static class TargetExtensions
    {
        /// <summary>
        /// All four NAL variants collapse to fr_NAL, so the specific variant survives only in the
        /// rule-name text. HearingAidTransition and unlisted types give fr_Undefined.
        /// </summary>
        internal static TFittingRule ToHimsa(this FittingPrescriptionType type)
        {
            switch (type)
            {
                case FittingPrescriptionType.Berger:
                    return TFittingRule.fr_Berger;
                case FittingPrescriptionType.DSL_mi_o:
                    return TFittingRule.fr_DSL;
                case FittingPrescriptionType.Half_Gain:
                    return TFittingRule.fr_HalfGain;
                case FittingPrescriptionType.NAL_NL1:
                case FittingPrescriptionType.NAL_R:
                case FittingPrescriptionType.NAL_RP:
                case FittingPrescriptionType.NAL_NL2:
                    return TFittingRule.fr_NAL;
                case FittingPrescriptionType.Pogo1:
                    return TFittingRule.fr_POGO;
                case FittingPrescriptionType.Pogo2:
                    return TFittingRule.fr_POGOII;
                case FittingPrescriptionType.Third_Gain:
                    return TFittingRule.fr_ThirdGain;
                case FittingPrescriptionType.HearingAidTransition:
                    return TFittingRule.fr_Undefined;
                default:
                    return TFittingRule.fr_Undefined;
            }
        }

        /// <summary>
        /// Multiplies by ten and casts back to short, for example 65 dB becomes 650.
        /// </summary>
        internal static short ToCentidB(this short dB)
        {
            return (short)(dB * 10);
        }

        /// <summary>
        /// Integer division truncates toward zero, so 655 becomes 65 and -655 becomes -65.
        /// </summary>
        internal static short TodB(this short centidB)
        {
            return (short)(centidB / 10);
        }

        /// <summary>
        /// Returns the reserve gain in whole dB, with Unknown and unlisted values mapped to 0.
        /// Callers convert the result to tenths of a dB afterwards.
        /// </summary>
        internal static short ToHimsa(this ReserveGain reserveGain)
        {
            switch (reserveGain)
            {
                case ReserveGain.Unknown:
                case ReserveGain.Gain0:
                    return 0;
                case ReserveGain.Gain5:
                    return 5;
                case ReserveGain.Gain10:
                    return 10;
                case ReserveGain.Gain15:
                    return 15;
                case ReserveGain.Gain20:
                    return 20;
                case ReserveGain.Gain25:
                    return 25;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Only BTE, ITC, ITE and BODY get distinct codes. Every other style, including the CIC,
        /// RITE and open-fit variants, maps to hit_Undefined.
        /// </summary>
        internal static THIType ToHimsa(this HearingAidStyle haStyle)
        {
            switch (haStyle)
            {

                case HearingAidStyle.BTE:
                    return THIType.hit_BTE;
                case HearingAidStyle.ITC:
                    return THIType.hit_ITC;
                case HearingAidStyle.ITE:
                    return THIType.hit_ITE;
                case HearingAidStyle.BODY:
                    return THIType.hit_Body;
                case HearingAidStyle.Undef:
                case HearingAidStyle.CIC_DEEP:
                case HearingAidStyle.CIC_SHALLOW:
                case HearingAidStyle.RITE_DEEP:
                case HearingAidStyle.RITE_SHALLOW:
                case HearingAidStyle.CIC:
                case HearingAidStyle.OPENFIT:
                    return THIType.hit_Undefined;
                default:
                    return THIType.hit_Undefined;
            }
        }
    }

    internal static class TargetHelpers
    {
        /// <summary>
        /// Both the prescription and the curves load from the same XML document, and himsaTargets
        /// is filled in place. Any exception is logged and swallowed, which leaves whatever entries
        /// were written before the failure.
        /// </summary>
        internal static void FillTargets(XmlDocument ralviNor, ref TargetCurve[] himsaTargets)
        {
            try
            {
                var presc = new FittingPrescription();
                presc.Load(ralviNor);

                var iaTargets = new TargetCurves();
                iaTargets.Load(ralviNor);

                FillHimsaTargetCurves(himsaTargets, iaTargets, presc);
            }
            catch (Exception e)
            {
                Logger.Error("Error generating REM targets", e);
            }
        }

        private static void FillHimsaTargetCurves(
            TargetCurve[] himsaTargets,
            TargetCurves targetCurves,
            FittingPrescription fittingPrescription
        )
        {
            // Only the order of this ranked list matters below, because its leading entries become
            // the output profiles.
            TargetList targets = TargetPrioritizationReagLow.GetCurves(targetCurves);

            Logger.Info($"Targets in REM module:\n{targetCurves}");
            Logger.Info($"Prioritized targets:\n{targets}");

            // Up to three ranked targets are kept. The caller's array needs at least as many slots
            // as targets kept, otherwise the index error below is caught and logged by
            // FillTargets.
            Target[] twoTargets = targets.Take(3).ToArray();

            if (twoTargets.Any())
            {
                // The slot index equals the rank, so the highest-ranked curve lands in
                // himsaTargets[0]. Slots past the number of kept targets are left untouched.
                for (int profile = 0; profile < twoTargets.Count(); profile++)
                {
                    himsaTargets[profile] = FillHimsaTargetCurve(
                        twoTargets[profile],
                        fittingPrescription
                        );
                }
            }
        }

        /// <summary>
        /// Builds one record. On any exception it logs the error and returns a default-constructed
        /// TargetCurve instead of propagating.
        /// </summary>
        private static TargetCurve FillHimsaTargetCurve(
            Target iaTarget,
            FittingPrescription fittingPrescription
        )
        {
            try
            {
                // RuleName is a fixed 51-char buffer. The prescription type's name is cut to 51
                // chars, and any unused tail stays '\0'.
                char[] ruleName = new char[51];
                fittingPrescription.Type.ToString().ToCharArray().Take(51).ToArray().CopyTo(ruleName, 0);

                var target = new TargetCurve();
                target.ManufCode = 22;
                target.DevTypeCode = 0;
                // The input level is cast to short and then scaled, for example an input level of
                // 65 gives SignalLevel 650.
                target.SignalLevel = ((short)iaTarget.InputLevel).ToCentidB();
                target.FittingRule = (short)fittingPrescription.Type.ToHimsa();
                target.RuleName = ruleName;
                // Reserve gain goes through the whole-dB mapping first, so Gain15 is stored as
                // 150.
                target.ResGain = fittingPrescription.ReserveGain.ToHimsa().ToCentidB();
                target.HIType = (short)fittingPrescription.HearingAidType.ToHimsa();
                target.VentDiam = (short)-32767;
                target.VentLen = (short)-32767;
                target.CouplerType = (short)-32767;

                // i advances in step with the yielded points, so target.Target must hold every
                // point. An overflow here is caught below and yields a default record.
                int i = 0;
                foreach (XYPoint p in iaTarget.GetTwentyFourPrioritizedPoints())
                {
                    // Y is truncated to int before RoundLevelToInt, then the gain is stored in
                    // tenths of a dB like SignalLevel. The frequency X is stored unscaled.
                    int iaGain = iaTarget.RoundLevelToInt((int)p.Y);

                    target.Target[i].TargetFreq = (short)p.X;
                    target.Target[i].TargetGain = ((short)iaGain).ToCentidB();
                    ++i;
                }

                Logger.Info($"Target converted (SignalLevel:{target.SignalLevel.TodB()}dB, Rule:{fittingPrescription.Type})");
                return target;
            }
            catch (Exception e)
            {
                Logger.Error("Error generating REM target", e);
            }

            // This line is reached only after an exception. Callers therefore get a default record
            // that carries no sign of the failure.
            return new TargetCurve();
        }
    }
}
