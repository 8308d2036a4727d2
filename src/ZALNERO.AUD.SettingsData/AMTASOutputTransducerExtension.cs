// Ignore Spelling: AMTAS

namespace ZALNERO.AUD.SettingsData
{
    using System;

    using ZALNERO.AUD.AUDCommon.Enums;
    using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

    /// <summary>
    /// Extensions for output transducers
    /// </summary>
    public static class AMTASOutputTransducerExtension
    {
        /// <summary>
        /// Convert to string
        /// </summary>
        /// <param name="transducer">The transducer to convert</param>
        /// <returns>The converted string</returns>
        /// <exception cref="ArgumentOutOfRangeException">Invalid transducer setting</exception>
        public static string ToText(this AMTASOutputTransducer transducer)
        {
            // Values other than HeadPhones and InsertPhones are rejected rather than given a
            // fallback label. Every extension below throws the same way.
            switch (transducer)
            {
                case AMTASOutputTransducer.HeadPhones:
                    return "Head phones";
                case AMTASOutputTransducer.InsertPhones:
                    return "Inset phones";
                default:
                    throw new ArgumentOutOfRangeException(nameof(transducer), transducer, null);
            }
        }

        /// <summary>
        /// Convert to conduction
        /// </summary>
        /// <param name="transducer">The transducer to convert</param>
        /// <returns>The converted string</returns>
        /// <exception cref="ArgumentOutOfRangeException">Invalid transducer setting</exception>
        public static ConductionTypes Conduction(this AMTASOutputTransducer transducer)
        {
            // Head phones map to air conduction and insert phones to insert conduction, which
            // matches the limit sets chosen in AmbientNoiseSetup.
            switch (transducer)
            {
                case AMTASOutputTransducer.HeadPhones:
                    return ConductionTypes.AirConduction;
                case AMTASOutputTransducer.InsertPhones:
                    return ConductionTypes.Insert;
                default:
                    throw new ArgumentOutOfRangeException(nameof(transducer), transducer, null);
            }
        }

        /// <summary>
        /// Convert to channel
        /// </summary>
        /// <param name="transducer">The transducer to convert</param>
        /// <param name="channel">Wanted channel</param>
        /// <returns>The converted value</returns>
        /// <exception cref="ArgumentOutOfRangeException">Invalid transducer setting</exception>
        public static OutputChannel OutputChannel(this AMTASOutputTransducer transducer, Channel channel)
        {
            // Any channel other than Right, Left included, maps to the left output.
            switch (transducer)
            {
                case AMTASOutputTransducer.HeadPhones:
                    // The enum type is fully qualified because the method name OutputChannel hides
                    // it within this class.
                    return channel == Channel.Right ? AUDCommon.Enums.OutputChannel.RightPhones : AUDCommon.Enums.OutputChannel.LeftPhones;
                case AMTASOutputTransducer.InsertPhones:
                    return channel == Channel.Right ? AUDCommon.Enums.OutputChannel.RightInsert : AUDCommon.Enums.OutputChannel.LeftInsert;
                default:
                    throw new ArgumentOutOfRangeException(nameof(transducer), transducer, null);
            }
        }
    }
}
