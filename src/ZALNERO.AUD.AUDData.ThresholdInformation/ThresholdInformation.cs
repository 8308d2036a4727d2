/*
 * Builds an immutable description of where a threshold belongs: test type, ear, conduction, speech
 * measurement and sub-measurement type, aided condition, heard status, and two masking flags. Each
 * constructor copies these from a different source, such as MLD, speech, tone or Weber data, or
 * from explicit values. Fields a constructor leaves alone keep their None, NA or NotRequested
 * defaults. The read-only properties simply expose the fields.
 */
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.ThresholdInformation
{
    public class ThresholdInformation : IThresholdInfo
    {
        /// <summary>
        /// All fields are readonly and set only in constructors. masked and maskedBSA default to
        /// false.
        /// </summary>
        readonly bool masked;
        readonly bool maskedBSA;
        readonly TestType testtype = TestType.None;
        readonly EarSide earside = EarSide.None;
        readonly ConductionTypes conduction = ConductionTypes.None;
        readonly SpeechMeasurementTypes speechmeasurementtype = SpeechMeasurementTypes.None;
        readonly SubMeasurementTypes subMeasurementType = SubMeasurementTypes.None;
        readonly THCondidtion conditionAided = THCondidtion.NA;
        /// <summary>
        /// Some constructors assign 0 instead. That yields the enum's zero-valued member, which
        /// need not be NotRequested.
        /// </summary>
        readonly ThresholdStatus thresholdStatus = ThresholdStatus.NotRequested;

        /// <summary>
        /// Mainly for MLD
        /// </summary>
        public ThresholdInformation(MLDData mldData)
        {
            // Sets fixed values; every other field keeps its default.
            testtype = TestType.MLD;
            earside = EarSide.Both;
            conduction = ConductionTypes.AC;
        }

        public ThresholdInformation(SpeechData td, ISpeechPoint tp, bool bMasked)
        {
            this.testtype = td.TestType;
            this.earside = td.EarSide;
            this.conduction = td.Conduction;
            this.speechmeasurementtype = td.Measurementtype;
            // A speech test whose measurement type is NA is reported as Standard.
            if (this.speechmeasurementtype == SpeechMeasurementTypes.NA)
                this.speechmeasurementtype = SpeechMeasurementTypes.Standard;
            this.subMeasurementType = td.SubMeasurementType;
            this.conditionAided = td.THCondition;
            this.thresholdStatus = tp.Status;
            masked = bMasked;
        }

        public ThresholdInformation(SpeechPerceptionData td, bool bMasked)
        {
            this.testtype = td.TestType;
            this.earside = td.EarSide;
            this.conduction = td.Conduction;
            // 0 selects the zero-valued member of each enum, which may differ from the field
            // initializer's default.
            this.speechmeasurementtype = 0;
            this.subMeasurementType = 0;
            this.conditionAided = td.THCondition;
            this.thresholdStatus = 0;
            masked = bMasked;
        }

        /// <summary>
        /// Same as the full tone constructor with useBSA false.
        /// </summary>
        public ThresholdInformation(ToneData td, TonePoint tp, bool bMasked)
            : this(td, tp, bMasked, false) { }

        public ThresholdInformation(ToneData td, TonePoint tp, bool bMasked, bool useBSA)
        {
            this.testtype = td.TestType;
            this.earside = td.Earside;
            this.conduction = td.Conduction;
            // BSA handling is switched off for bone conduction. For BC, IsMasked always equals
            // bMasked and IsBSAMasked is false.
            if ((this.conduction == ConductionTypes.BC) && (useBSA))
                useBSA = false;
            this.subMeasurementType = td.SubMeasurementtype;
            this.conditionAided = td.THCondition;
            masked = bMasked;
            // The status is chosen from bMasked before any BSA flip below, so it is not affected
            // by that flip.
            thresholdStatus = masked ? tp.MaskedThresholdStatus : tp.UmaskedThresholdStatus;
            if (useBSA)
            {
                // thresold-values from BSA-masking have been moved to the unmasked side of the data structure
                if ((tp.HasMaskedThreshold && tp.HasUnmaskedThreshold) ||
                    (tp.HasMaskedThreshold && !tp.HasUnmaskedThreshold))
                {
                    masked = !masked;
                }
            }
            // True only when BSA survived the BC check and both intensities are equal, for example
            // 40 and 40. It is also true when neither intensity is set, since both then hold
            // int.MinValue.
            maskedBSA = (tp.UnmaskedIntensity == tp.MaskedThersholdIntensity && useBSA);
        }

        public ThresholdInformation(ToneData td, TonePoint tp, bool bMasked,
                bool useBSA, bool maskedCurve)
        {
            this.testtype = td.TestType;
            this.earside = td.Earside;
            this.conduction = td.Conduction;
            if ((this.conduction == ConductionTypes.BC) && (useBSA))
                useBSA = false;
            this.subMeasurementType = td.SubMeasurementtype;
            this.conditionAided = td.THCondition;
            masked = bMasked;
            thresholdStatus = masked ? tp.MaskedThresholdStatus : tp.UmaskedThresholdStatus;
            // For a masked curve, the masked status wins whenever it was requested, even if
            // bMasked is false.
            if (maskedCurve && tp.MaskedThresholdStatus != ThresholdStatus.NotRequested)
            {
                thresholdStatus = tp.MaskedThresholdStatus;
            }
            if (useBSA)
            {
                // thresold-values from BSA-masking have been moved to the unmasked side of the data structure
                if ((tp.HasMaskedThreshold && tp.HasUnmaskedThreshold) ||
                    (tp.HasMaskedThreshold && !tp.HasUnmaskedThreshold))
                {
                    masked = !masked;
                }
            }
            maskedBSA = (tp.UnmaskedIntensity == tp.MaskedThersholdIntensity && useBSA);
        }

        public ThresholdInformation(WeberData weberData, WeberPoint weberPoint)
        {
            this.testtype = weberData.TestType;

            // Normal, NoResponse, AllOut and LoudnessDiscomfort map to the left ear, NotDefined
            // maps to the right, and any other status leaves the ear as None.
            switch (weberPoint.Status)
            {
                case ThresholdStatus.Normal:
                case ThresholdStatus.NoResponse:
                case ThresholdStatus.AllOut:
                    this.earside = EarSide.Left;
                    break;
                case ThresholdStatus.LoudnessDiscomfort:
                    this.earside = EarSide.Left;
                    this.thresholdStatus = ThresholdStatus.LoudnessDiscomfort;
                    break;
                case ThresholdStatus.NotDefined:
                    this.earside = EarSide.Right;
                    break;
            }
            // Runs after the switch, so HeardStatus always equals the point's status, whichever
            // case matched.
            this.thresholdStatus = weberPoint.Status;
            this.conduction = ConductionTypes.BC;
        }
        /// <summary>
        /// Defaults to air conduction. The status becomes the zero enum member, and the speech type
        /// and aided condition keep their defaults.
        /// </summary>
        public ThresholdInformation(SubMeasurementTypes subMeasurementType, EarSide earSide,
            TestType testType)
        {
            this.testtype = testType;
            this.earside = earSide;
            this.subMeasurementType = subMeasurementType;
            this.conduction = ConductionTypes.AC;
            this.thresholdStatus = 0;
        }
        public ThresholdInformation(SubMeasurementTypes subMeasurementType, EarSide earSide,
            TestType testType, ConductionTypes conductionType)
        {
            this.testtype = testType;
            this.earside = earSide;
            this.subMeasurementType = subMeasurementType;
            this.conduction = conductionType;
            this.thresholdStatus = 0;
        }
        /// <summary>
        /// The only explicit constructor that also sets the status and the masked flag.
        /// </summary>
        public ThresholdInformation(SubMeasurementTypes subMeasurementType, EarSide earSide,
            TestType testType, ConductionTypes conductionType, ThresholdStatus thresholdStatus, bool bMasked)
        {
            this.testtype = testType;
            this.earside = earSide;
            this.subMeasurementType = subMeasurementType;
            this.conduction = conductionType;
            this.thresholdStatus = thresholdStatus;
            this.masked = bMasked;
        }

        public ThresholdInformation(SpeechMeasurementTypes speechMeasurementType,
            SubMeasurementTypes subMeasurementType, EarSide earSide, TestType testType)
        {
            this.testtype = testType;
            this.earside = earSide;
            this.speechmeasurementtype = speechMeasurementType;
            this.subMeasurementType = subMeasurementType;
            // Air conduction is fixed here as well. The speech type is stored as given, with no
            // NA-to-Standard mapping.
            this.conduction = ConductionTypes.AC; ;
            this.thresholdStatus = 0;
        }

        #region IThresholdInfo Members

        public TestType TestType => this.testtype;
        public EarSide EarSide => this.earside;
        public ConductionTypes Conduction => this.conduction;
        public SpeechMeasurementTypes SpeechMeasurementType => this.speechmeasurementtype;
        public SubMeasurementTypes SubMeasurementType => this.subMeasurementType;
        public THCondidtion IsAided => this.conditionAided;
        public ThresholdStatus HeardStatus => this.thresholdStatus;

        public bool IsMasked => masked;
        public bool IsBSAMasked => maskedBSA;
        #endregion
    }
}
