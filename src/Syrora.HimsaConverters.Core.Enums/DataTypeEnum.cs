/*
 * Lists data type codes in separate ranges with gaps between them: 1 to 30, 125 and 126, 129 to
 * 137, 256 to 270, 300 to 303, and 512 to 514. Every value fits in a short, the type of
 * DataTypeDto.Code.
 */
namespace Syrora.HimsaConverters.Core.Enums
{
    public enum DataTypeEnum
    {
        /// <summary>
        /// Side-specific codes come as _L/_R pairs with left one below right, but the pairs do not
        /// share a parity: 3 to 30, 125, 129, 131 and 261 put left on an odd value, while 136, 264
        /// and 266 put left on an even one, so the side cannot be read from odd or even.
        /// </summary>
        dtc_Audiogram = 1,
        dtc_REM_L = 3,
        dtc_REM_R = 4,
        dtc_HIT_L = 5,
        dtc_HIT_R = 6,
        dtc_ERA_L = 7,
        dtc_ERA_R = 8,
        dtc_SOAE_L = 9,
        dtc_SOAE_R = 10,
        dtc_TEOAE_L = 11,
        dtc_TEOAE_R = 12,
        dtc_DPOAE_L = 13,
        dtc_DPOAE_R = 14,
        dtc_Impedance_L = 15,
        dtc_Impedance_R = 16,
        dtc_LS_L = 17,
        dtc_LS_R = 18,
        dtc_MostComfortableRangeMeas_L = 19,
        dtc_MostComfortableRangeMeas_R = 20,
        dtc_NYS_L = 21,
        dtc_NYS_R = 22,
        dtc_VideoOtoscopy_L = 23,
        dtc_VideoOtoscopy_R = 24,
        dtc_DistortionProductInOut_L = 25,
        dtc_DistortionProductInOut_R = 26,
        dtc_OAE_ProbeFitting_L = 27,
        dtc_OAE_ProbeFitting_R = 28,
        dtc_OAE_Screening_L = 29,
        dtc_OAE_Screening_R = 30,
        dtc_OtherMeas_L = 125,
        dtc_OtherMeas_R = 126,
        dtc_HearingInstrumentSelection_L = 129,
        dtc_HearingInstrumentSelection_R = 130,
        dtc_HearingInstrumentFitting_L = 131,
        dtc_HearingInstrumentFitting_R = 132,
        dtc_RemoteControlSelection = 133,
        dtc_X = 134,
        dtc_OtherHIInformation = 135,
        dtc_OtherFitting_L = 136,
        dtc_OtherFitting_R = 137,
        dtc_JournalEntry = 256,
        dtc_OtherInformation = 257,
        dtc_OrderForm = 258,
        dtc_QuestionaireInformation = 259,
        dtc_FileAttachment = 260,
        dtc_EarScan_L = 261,
        dtc_EarScan_R = 262,
        dtc_ScanMetaStandard = 263,
        dtc_CochlearSoundProcessorSelectionLeft = 264,
        dtc_CochlearSoundProcessorSelectionRight = 265,
        dtc_CochlearSoundProcessorProgrammingLeft = 266,
        dtc_CochlearSoundProcessorProgrammingRight = 267,
        dtc_ReportComments = 268,
        dtc_AudiogramMetaData = 269,
        dtc_Tinnitus = 270,
        dtc_ETONAProductOrder = 300,
        dtc_ETONAStatusUpdate = 301,
        dtc_ETONATransaction = 302,
        /// <summary>
        /// This member has no underscore after dtc, unlike its neighbours, so name-based lookups
        /// must use the spelling as it stands.
        /// </summary>
        dtcDashboardNotification = 303,
        dtcReserved = 512,
        dtc_XpsDocument = 513,
        dtc_PdfDocument = 514,
    }
}
