using SoltaRia.Data.Himsa.Imp.Format100;

namespace SoltaRia.Data.Himsa
{
    /// <summary>
    /// Only one member, with the implicit value 0.
    /// </summary>
    enum OAESessionSizes  // Vi har et format OCAE Session 200_1_1
    {
        OaeSession200_1_1            // Current version og TOAESession when defined by OAE
    };


    /// <summary>
    /// Speech material codes; 0 Unknown, 1 None, user values from 21.
    /// </summary>
    enum TAUXParm
    {
        ta_Unknown = 0,
        ta_NoAUXParm = 1,          // Indkommende fra AUD Reformat 1.9.8.0 nov 2008

        ta_MonoSyllabicWords = 2,
        ta_MultiSyllabicWords = 3,
        ta_DichoticWords = 4,       // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009
        ta_Freiburger = 5,          // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009
        ta_Reim = 6,                // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009
        ta_Numerals = 7,            // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009
        ta_SpondaicWords = 8,        // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009
        ta_ConversationalSpeech = 9,      // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009
        ta_PhoneticallyBalanced = 10,      // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009
        ta_SentenceMaterial = 11,      // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009
        ta_BodyParts = 12,      // Indkommende fra udenlandsk Reformat 1.9.9.0 jan 2009

        ta_User1 = 21,
        ta_User2 = 22,
        ta_User3 = 23
    }


    /// <summary>
    /// Sizes are derived from TComplPoint = 6 bytes, for example TTympTest is 78 + 64 * 6 = 1542,
    /// while the stored value is 1538.
    /// </summary>
    enum TIMPSessionSizes                      // Denne struktur bruges af IMPSession version 1.0 og TPhonCons version 1.0
    {
        /// <summary>
        /// Size of one compliance point; the test sizes are built from it.
        /// </summary>
        TComplPoint = 6,               // Complience Point - sizeof(TComplPoint)
        /// <summary>
        /// Formula gives 78 + 64 * 6 = 1542, against 1538 stored.
        /// </summary>
        TTympTest = 1538,              // 78 + 64 * sizeof(TComplPoint)
        /// <summary>
        /// 60 + 2 * 64 * 6 = 828, against 796 stored.
        /// </summary>
        TReflexTest = 796,             // 60 + 2 * 64 * sizeof(TComplPoint)
        /// <summary>
        /// 20 + 2 * 4 * 64 * 6 = 3092, against 4532 stored.
        /// </summary>
        TEtfIntactTest = 4532,         // 20 + 2 * 4 * (64 * sizeof(TComplPoint))
        /// <summary>
        /// 20 + 2 * 64 * 6 = 788, against 814 stored.
        /// </summary>
        TEtfPerfTest = 814,            // 20 + 2 * 64 * sizeof(TComplPoint)
        ImpSession100_0 = 22696        // TImpSessionData.2.0.1.2 og nyere    (Titan NOAH Mobil er et forlænget til 1.000.000B tror NOAH bruger types at varchar :-/ NOAH 3.0.0)
    }

    // This is a Format64Bit (32bit in this version) sync of the Delphi version TImpSessionData.2.0.1.2; ImpSession.cpp
    enum TIMPSessionSizesTitan_2_0_1_2_AndOlder  // Denne struktur bruges af TImpSessionData.2.0.1.2 introduceret ca september 2012, før end Wide band blev introduceret.
    {
        /// <summary>
        /// 45392 is exactly twice 22696, the plain ImpSession100_0.
        /// </summary>
        ImpSession100_0 = 45392,        // TImpSessionData.2.0.1.2 præcis dobbelt længe en ImpSession100_0!!! 
        /// <summary>
        /// 3076 is twice the 1538 of the plain layout.
        /// </summary>
        TTympTest = 3076,               // 78 + 2x64 * sizeof(TComplPoint)
        /// <summary>
        /// Twice 796.
        /// </summary>
        TReflexTest = 1592,             // 60 + 2x2x64 * sizeof(TComplPoint)
        /// <summary>
        /// Twice 4532.
        /// </summary>
        TEtfIntactTest = 9064,          // 20 + 2x2x4 * (64 * sizeof(TComplPoint))
        /// <summary>
        /// Twice 814.
        /// </summary>
        TEtfPerfTest = 1628,            // 20 + 2x2 * 64 * sizeof(TComplPoint)
        TComplPoint = 6                 // Complience Point - sizeof(TComplPoint)
    }
}
