/*
 * Settings contract for an ABRIS test protocol. It covers stimulus, intensity, rejection, timeout
 * and noise limits, display options, identity and save state, plus XML persistence and snapshot
 * and restore methods.
 */
namespace ZALNERO.ABRIS.ABRISCommon
{
    public interface IAbrisProtocolSettings : ZALNERO.Common.Data.IProtocol
    {
        int NbFrequency1 { get; set; }
        int NbFrequency2 { get; set; }

        int Intensity1 { get; set; }
        int Intensity2 { get; set; }

        bool UseAgc { get; set; }

        double RejectionLevel { get; set; }
        bool AllowRejectionLevelChange { get; set; }

        bool EnablePassRefer { get; set; }

        bool TestSimultaniously { get; set; }
        bool AutoStart { get; set; }

        int TimeOutSeconds { get; set; }
        int ResidualNoiseLimit { get; set; }

        bool ShowEegAsCurve { get; set; }
        bool ShowDetectionAsCurve { get; set; }

        bool ReadOnly { get; set; }

        bool Visible { get; set; }

        bool FactoryProtocol { get; set; }

        ProtocolType ProtocolType { get; set; }
        string GuidString { get; }
        System.Guid Guid { get; set; }
        string AbrisXmlVersion { get; }
        bool IsSaved { get; set;  }
      	bool IsNew { get; set; }
        StimuliType Stimulitype { get; set; }
        /// <summary>
        /// Read-only arrays, one each for intensity, rejection level, timeout and residual noise.
        /// </summary>
        int[] IntensityChoices { get; }
        double[] RejectionLevelChoices { get; }
        int[] TimeoutChoices { get; }
        int[] ResidualNoiseChoices { get; }
        /// <summary>
        /// Copy yields another IAbrisProtocolSettings; how much of it is duplicated is left to the
        /// implementing class.
        /// </summary>
        IAbrisProtocolSettings Copy { get; }

        void LoadDefault();
        void Restorepoint();
        void Restore();

        /// <summary>
        /// These have the same signatures as XMLInterface and are declared directly, because this
        /// interface does not extend it.
        /// </summary>
        void LoadFromXML(System.Xml.XmlElement element);
        void SaveToXML(System.Xml.XmlElement parent);
    }
}
