using System.Linq;

namespace SoltaRia.Data.Himsa
{
    //In order to tunnel data through Noah they need to refer to them selves as "HIMSA Public blob". This must not be confused with any kind of HIMSA codes, but is 
    //simply a name they call them selves. Further they subtract 200 * 1024 bytes from it to be backwards compatible.
    enum HIMSAMaxSizes
    {
        /// <summary>
        /// Per the note above: older limit 65400 bytes, the larger limit 3000000 bytes.
        /// </summary>
        PublicBlob = 65400,           // Det gamle NOAH 2.1
        PublicBlobBig = 3000000       // Det nye NOAH 3.x.x og max til lab C++ i HIMSA filformat (Forlænget til 3.146.304b, tror NOAH bruger types at varchar :-/ Dashboard da +3000)
    };



    
    /// <summary>
    /// Stored data type codes; left and right pairs use consecutive values, left odd and right
    /// even, for codes 3 to 30.
    /// </summary>
    enum DataType
    {
        /// <summary>
        /// 2 is not used here.
        /// </summary>
        dtc_Audiogram = 1,        //TAudioSession

        //HIT
        dtc_REM_L = 3,              //TREMSession
        /// <summary>
        /// Right-ear code is the left-ear code plus one.
        /// </summary>
        dtc_REM_R = 4,              //TREMSession
        dtc_HIT_L = 5,              //THITSession
        dtc_HIT_R = 6,              //THITSession

        //ERA
        dtc_ERA_L = 7,              //TERASession
        dtc_ERA_R = 8,              //TERASession

        //OAE
        dtc_SOAE_L = 9,
        dtc_SOAE_R = 10,
        dtc_TEOAE_L = 11,           //TOAESession
        dtc_TEOAE_R = 12,           //TOAESession
        dtc_DPOAE_L = 13,           //TOAESession
        dtc_DPOAE_R = 14,           //TOAESession

        //IMP
        dtc_Impedance_L = 15,       //TIMPSession
        dtc_Impedance_R = 16,       //TIMPSession
        dtc_LS_L = 17,              //TAudioSession.LSTest
        dtc_LS_R = 18,              //TAudioSession.LSTest

        //MCL
        dtc_MostComfortableRangeMeas_L = 19,    //TAudioSession.MCLTest
        dtc_MostComfortableRangeMeas_R = 20,    //TAudioSession.MCLTest

        //NYS
        dtc_NYS_L = 21,           //TNYSSession
        dtc_NYS_R = 22,           //TNYSSession

        //VO
        dtc_VideoOtoscopy_L = 23,   //TVOSession
        dtc_VideoOtoscopy_R = 24,   //TVOSession
        dtc_DistortionProductInOut_L = 25,
        dtc_DistortionProductInOut_R = 26,
        dtc_OAE_ProbeFitting_L = 27,
        dtc_OAE_ProbeFitting_R = 28,
        dtc_OAE_Screening_L = 29,
        dtc_OAE_Screening_R = 30,


        // 32-199 For measurement types
        dtc_OtherMeas_L = 125,
        /// <summary>
        /// Right-ear partner of 125.
        /// </summary>
        dtc_OtherMeas_R = 126,

        /// <summary>
        /// Above 126 the even and odd order no longer matches left and right.
        /// </summary>
        dtc_HearingInstrumentSelection_L = 129,
        dtc_HearingInstrumentSelection_R = 130,
        dtc_HearingInstrumentFitting_L = 131,
        dtc_HearingInstrumentFitting_R = 132,
        /// <summary>
        /// Codes 133 to 135 have no ear side.
        /// </summary>
        dtc_RemoteControlSelection = 133,
        dtc_X = 134,
        dtc_OtherHIInformation = 135,
        dtc_OtherFitting_L = 136,
        dtc_OtherFitting_R = 137,

        // 256-511 For information types
        dtc_JournalEntry = 256,
        dtc_OtherInformation = 257,
        dtc_OrderForm = 258,
        dtc_QuestionaireInformation = 259,
        dtc_FileAttachment = 260,

        // 261-... Ears scans
        dtc_EarScan_L = 261,
        dtc_EarScan_R = 262,
        dtc_ScanMetaStandard = 263,

        /// <summary>
        /// Cochlear codes go left and right as 264/265 and 266/267.
        /// </summary>
        dtc_CochlearSoundProcessorSelectionLeft = 264,
        dtc_CochlearSoundProcessorSelectionRight = 265,
        dtc_CochlearSoundProcessorProgrammingLeft = 266,
        dtc_CochlearSoundProcessorProgrammingRight = 267,

        dtc_ReportComments = 268,

        //2.2.5.18.2.33
        dtc_AudiogramMetaData = 269,
        /// <summary>
        /// Tinnitus code, 270.
        /// </summary>
        dtc_Tinnitus = 270,

        // 300 Hearing Service ETONA
        dtc_ETONAProductOrder = 300,
        dtc_ETONAStatusUpdate = 301,
        dtc_ETONATransaction = 302, 

        /// <summary>
        /// Dashboard constants
        /// </summary>
        dtcDashboardNotification = 303,

        // 512-...  Future coding
        dtcReserved = 512,

    }
}
