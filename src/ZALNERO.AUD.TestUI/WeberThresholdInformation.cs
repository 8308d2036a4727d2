/*
 * Describes one Weber test point through IThresholdInfo. Conduction is always bone and the
 * sub-measurement is always Weber, while the point's status is folded into an ear side, an aided
 * condition and a heard status. Only the test type comes from the WeberData. Both masking flags
 * are always false and the speech type is always NotSet.
 */
using ZALNERO.AUD.AUDData;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// Thresholdinformationen für Maskingsymbole
    /// </summary>
    public class WeberThresholdInformation : ZALNERO.Common.GeneralSuiteAndModuleInterface.IThresholdInfo
    {

        private TestType testtype = TestType.NotSet;
        private EarSide earside = EarSide.NotSet;
        /// <summary>
        /// Overwritten with BC by the constructor, so FF is never returned.
        /// </summary>
        private ConductionTypes conduction = ConductionTypes.FF;
        private SubMeasurementTypes measurement = SubMeasurementTypes.NotSet;
        private THCondidtion conditionAided = THCondidtion.NotSet;
        private ThresholdStatus status = ThresholdStatus.NotSet;

        public WeberThresholdInformation(WeberData td, WeberPoint tp)
        {
            testtype = td.TestType;
            conduction = ConductionTypes.BC;
            measurement = SubMeasurementTypes.Weber;
            // Heard and NoResponse keep their status and get Left and Unaided. NotDone becomes
            // Left and Aided, WithAHL becomes Left and Unaided, and WithWHL becomes Right and
            // Unaided, each of these three with default(ThresholdStatus) as status. Those three
            // cases are therefore told apart only by ear side and aided condition. Any other
            // status leaves ear side, aided condition and status at NotSet.
            switch (tp.Status)
            {
                case ThresholdStatus.Heard:
                    {
                        earside = EarSide.Left;
                        conditionAided = THCondidtion.Unaided;
                        status = ThresholdStatus.Heard;
                    }
                    break;
                case ThresholdStatus.NoResponse:
                    {
                        earside = EarSide.Left;
                        conditionAided = THCondidtion.Unaided;
                        status = ThresholdStatus.NoResponse;
                    }
                    break;
                case ThresholdStatus.NotDone:
                    {
                        earside = EarSide.Left;
                        conditionAided = THCondidtion.Aided;
                        status = default(ThresholdStatus);
                    }
                    break;
                case ThresholdStatus.WithAHL:
                    {
                        earside = EarSide.Left;
                        conditionAided = THCondidtion.Unaided;
                        status = default(ThresholdStatus);
                    }
                    break;
                case ThresholdStatus.WithWHL:
                    {
                        earside = EarSide.Right;
                        conditionAided = THCondidtion.Unaided;
                        status = default(ThresholdStatus);
                    }
                    break;
            }
        }

        #region IThresholdInfo Members

        public TestType TestType
        {
            get { return testtype; }
        }

        public EarSide EarSide
        {
            get { return earside; }
        }

        public ConductionTypes Conduction
        {
            get { return conduction; }
        }

        public SpeechMeasurementTypes SpeechMeasurementType
        {
            get { return SpeechMeasurementTypes.NotSet; }
        }

        public SubMeasurementTypes SubMeasurementType
        {
            get { return measurement; }
        }

        public THCondidtion IsAided
        {
            get { return conditionAided; }
        }

        public ThresholdStatus HeardStatus
        {
            get { return status; }
        }

        public bool IsMasked
        {
            get { return false; }
        }

        public bool IsBSAMasked
        {
            get { return false; }
        }

        #endregion
    }



}
