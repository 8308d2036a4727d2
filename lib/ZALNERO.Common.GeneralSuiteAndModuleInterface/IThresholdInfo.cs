using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// What is known of one audiogram threshold: test, ear, conduction, measurement, condition,
    /// answer and masking.
    /// </summary>
    public interface IThresholdInfo
    {
        TestType TestType { get; }

        EarSide EarSide { get; }

        ConductionTypes Conduction { get; }

        SpeechMeasurementTypes SpeechMeasurementType { get; }

        SubMeasurementTypes SubMeasurementType { get; }

        THCondidtion IsAided { get; }

        ThresholdStatus HeardStatus { get; }

        bool IsMasked { get; }

        bool IsBSAMasked { get; }
    }
}
