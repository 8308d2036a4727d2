/*
 * Calibrates from two waveforms recorded in tubes of different lengths, deriving a reflection
 * coefficient spectrum r0 and an incident-pulse spectrum q0 by fitting a lossy tube model.
 * MainReflWin loads settings, selects diameter values, fills 2048-sample waveforms, estimates both
 * tube lengths by autocorrelation and calls MainReflWinCalib. That method windows and transforms
 * the signals, applies the microphone gain, fits both lengths and the loss factor chi by
 * Nelder-Mead search over OptimizeChi, then blends, smooths, caps and decimates r0. Shared fields
 * carry spectra, band indices and weights to OptimizeChi, and any exception inside MainReflWin
 * yields CalibrationDone false.
 */
using System;
using System.Linq;
using System.Numerics;
using ZALNERO.CommonTools;
using MathNet.Numerics;
using System.IO;
using MathNet.Numerics.LinearAlgebra;
using ZALNERO.Titan.Common.Hardware.Structures;
using ZALNERO.Titan.Common.TitanHardware.CalibrationStructures;



namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    public class WbrCalibration
    {
        /// <summary>
        /// Settings filled by calibrator.LoadSettings at the start of MainReflWin; the calibration
        /// also writes values back into it (nd2, Altitude, the Final* results, band limits,
        /// smoother setting), and it is then saved to the calibration file.
        /// </summary>
        private CalibrationConfig config;
        /// <summary>
        /// Result object returned by MainReflWin and written to the file; MainReflWinCalib,
        /// TubeLength and CalcCalTubeLengths read the waveforms from it and store spectra,
        /// impedances and incident window indices in it.
        /// </summary>
        private CalibrationOutput output;
        /// <summary>
        /// Air properties; AirParams replaces this object and IdealTubeInit reads the speed of
        /// sound, density and the other coefficients from it, so AirParams has to run first.
        /// </summary>
        private AirVec airVec;
        /// <summary>
        /// Tube geometry and amplitude thresholds; MainReflWin copies either the large or small
        /// diameter set into the generic fields (TubeDiam, lengths, nh, nm1, nm2, amplitude
        /// thresholds) that the rest of the class reads.
        /// </summary>
        private TubeData tubeData;
        /// <summary>
        /// Frequency of each full-resolution bin 0..nd2C, that is k·SampleRate/BufferSize; set in
        /// MainReflWinCalib and read by the smoothing and spline routines.
        /// </summary>
        private double[] myFreqsC;
        /// <summary>
        /// Tube diameter used by OptimizeChi when it rebuilds the tube model for each trial chi.
        /// </summary>
        private double diamTest;
        /// <summary>
        /// Full transform length (BufferSize) and the highest positive-frequency bin, kept as
        /// fields so OptimizeChi builds its model arrays with the same sizes as MainReflWinCalib.
        /// </summary>
        private int nnC;
        private int nd2C;

        /// <summary>
        /// Contiguous full-resolution bin indices of the analysis band; the fit, the weights and
        /// the smoothing all work on these bins only.
        /// </summary>
        private int[] ixlo;
        /// <summary>
        /// Spectra of the incident pulse and of both tubes' total responses after gain correction;
        /// OptimizeChi reads them on every evaluation, so MainReflWinCalib must set them before
        /// FMinSearch runs.
        /// </summary>
        private Complex[] q0_f;
        private Complex[] ptot1_f;
        private Complex[] ptot2_f;
        /// <summary>
        /// Nonzero makes AvgR0e blend the two tube estimates; MainReflWinCalib sets it to 1.
        /// </summary>
        private double swWeights;
        /// <summary>
        /// Copied from config.swCalib; when it is 0, OptimizeChi skips the error sum and returns -1
        /// for every trial point.
        /// </summary>
        private double swCalib;
        /// <summary>
        /// Per-bin weight of the short-tube estimate in AvgR0e, built once by CalcWeightings and
        /// reused by every OptimizeChi call.
        /// </summary>
        private double[] w2;
        /// <summary>
        /// Loads settings into config, tubeData, airVec and output, and writes the finished
        /// calibration file.
        /// </summary>
        private CalibrationReader calibrator = new CalibrationReader();

        private int dataOffset;

        

        /// <summary>
        /// Built-in long-tube waveform used for both diameters when simulation mode is on;
        /// MainReflWin reads its first 2048 samples and does not apply the polarity inversion to
        /// them.
        /// </summary>
        private double[] longTubeLarge = new double[] { 103, 138, 151, 153, 177, 213, 226, 221, 268, 260, 250, 266, 265, 266, 261, 274, 286, 291, 248, 247, 264, 245, 247, 263, 255, 249, 216, 233, 212, 199, 244, 239, 207, 190, 151,
                                                    118, 146, 146, 122, 93, 68, 32, 16, 17, -1, 0, 8, 2, -30, -27, -14, -36, -55, -32, -47, -41, -15, 4, 19, 15, 33, 10, 17, 19, 28, 60, 55, 16, 19, 35, 24, 87, 77, 90,
                                                    91, 99, 113, 161, 173, 148, 176, 145, 128, 130, 117, 100, 94, 65, 67, 68, 61, 63, 44, 25, -17, -26, 10, -17, -35, -42, -78, -65, -69, -84, -103, -127, -150, -164, -208,
                                                    -229, -245, -277, -266, -316, -306, -309, -323, -338, -332, -347, -358, -346, -345, -335, -314, -319, -351, -353, -332, -303, -282, -266, -241, -237, -256, -220, -205, -156,
                                                    -151, -154, -134, -125, -74, -60, -62, -59, -65, -44, -31, -37, -31, -15, -21, -18, -25, -20, -20, -27, -22, -29, -55, -70, -70, -49, -37, -39, -21, -56, -62, -60, -82,
                                                    -63, -26, -62, -22, -31, -51, 0, -39, -50, -25, -7, 4, 34, 19, 4, 4, -20, -40, -54, -73, -61, -91, -59, -82, -114, -128, -132, -154, -180, -167, -199, -178, -196, -191,
                                                    -240, -272, -284, -285, -301, -286, -300, -333, -307, -256, -248, -219, -149, -127, -96, -30, 12, 90, 139, 197, 242, 300, 361, 408, 488, 499, 561, 579, 627, 626, 648, 662,
                                                    684, 697, 662, 703, 698, 685, 675, 652, 633, 630, 614, 582, 585, 558, 532, 490, 452, 412, 386, 356, 317, 300, 265, 227, 217, 166, 130, 109, 73, 42, 20, -21, -20, -83, -62,
                                                    -102, -95, -102, -122, -145, -153, -172, -178, -199, -203, -210, -216, -193, -195, -201, -178, -184, -168, -178, -156, -151, -136, -111, -99, -89, -98, -119, -99, -62,
                                                    -81, -67, -73, -95, -73, -60, -8, 0, 11, 11, 13, 4, 3, 27, 50, 56, 83, 87, 80, 88, 109, 63, 82, 73, 112, 114, 128, 115, 165, 123, 138, 105, 183, 7, 125,

                                                    1896, -762,994, 2657, -1629,1158,654,-1662,2955,-604,-754,2186,-2545,925, 1195, -2891,2389,-1388,-2044,2645,-3306,247, 1367, -4547,2295,-1351, -3399,3249,-4164,-748, 2071, -6065,2308,-970,-5107,4019,-5186, -2259,3123, -8159,2075, -514, -7977,4990, -6112,-4190, 5407, -10895,1242,
                                                    112, -12206,7816,-6685,-8839,6886,-17887,1094,6221, -19689,7688, -18356, -23572,23391, -21610,-2657, -9200,-97280,20746,-26846,-148582,296548,445313,-79541,-167854,14877, -35874,73382, 121173,-28521,-24100, -7444,-23096, 21109, 7875,-1014, -12984,-52476,-13597,15657, 4696,1845,-31856,-26969, 346,-12771,-1924,-1103,-21981,-14546,-14926, -3868,9503,-11871,-14201,-11412,-16134,-134, -3794,-10251, -3163,-12476,-8405,-1445,-8867,-3190, -5169,-8012,136,-3897,-2465, -1939, -10102, -1555, 408, -4399,909, -3138, -3641, 2130, -44, 3316, 1739, -3280, 431, -484, -30, 3892, 2308, 3356, 5317, 5269, 5800, 3487, 807, 2302, 5101, 6045, 5174, 1529, -819, 2013, 4260, 2662, 2799, 2842, 55, -651, 1315, 2579, 1570, 183, 1374, 3163, 2367, 890, 2135, 3398, -747, -4379, -954, 2437, 2299, 1312, -1911, -3235, -179, 826, 93, 739, 864, 1182, 1449, 420, 99, 274, -127, -497, -55, 1804, 2090, 130, 572, 1142, -1180, -216, 3315, 2237, -915, -815, -133, -1231, -997, 1223, 1635, 98, -478, -379, -107, 779, 530, -837, -1389, -1613, -1484, 51, 472, -1030, -887, 251, -342, -167, 911, -291, -1167, 483, 1487, 1242, 627, -367, 37, 983, 475, 111, 179, -731, -854, 377, 845, 102, -706, -722, -427, -601, -630, -413, -548, -904, -1309, -1276, -543, -93, -332, -1001, -1403, -426, 579, 371, 155, 4, -251, 187, 293, -96, -207, -586, -682, -116, -36, -26, 140, -351, -342, 929, 1852, 1622, 637, 214, 833, 603, -930, -1282, 107, 977, 1043, 840, 106, -126, 512, 422, -344, -483, -300, 244, 863, 716, 110, -465, -699, -295, 220, 966, 1600, 515, -597, 183, 1140, 1092, 898, 615, 203, -183, -529, -632, -653, -334, 128, 115, 323, 788, 577, -346, -1157, -1054, -116, 576, 551, -183, -953, -526, 281, 377, 214, -83, -361, -263, -181, -126, -81, 37, 397, 388, 103, 21, -228, -183, -69, -578, -610, 324, 729, 401, 110, 103, 369, 176, -309, -333, 16, 120, 85, 174, 305, 259, 343, 589, 555, 269, 86, 247, 875, 1135, 664, 370, 114, -20, 390, 471, 64, -141, -152, 110, 267, 316, 514, 294, -105, -230, -316, -137, -153, -374, -7, 253, 175, 45, -368, -355, -274, -584, -601, -908, -1000, -386, -548, -713, -674, -1235, -1277, -1325, -1674, -1593, -1964, -2150, -2199, -2836, -2590, -2597, -3052, -2390, -2152, -2051, -1985, -3110, -3039, -2830, -3331, -2516, -3072, -3855, -3793, -5951, -6270, -5450, -6569, -6159, -10621, -16304, -15979, -24101, -18478, 26889, 58324, 44730, 27137, 18987, 16001, 25087, 31046, 25755, 20131, 15545, 12611, 12214, 11588, 10339, 6032, 661, -597, 728, 2081, 1107, -2778, -5220, -5756, -5869, -5093, -5483, -6808, -7773, -8275, -7160, -6043, -6444, -7117, -7995, -8331, -7658, -7473, -7523, -7750, -8238, -7945, -7607, -7505, -7202, -7232, -7023, -6440, -6269, -6144, -6360, -6506, -5982, -5651, -5348, -4903, -4831, -4612, -4150, -3700, -3099, -2877, -2829, -2543, -2381, -2073, -1557, -1060, -341, 488, 1130, 1436, 1358, 1362, 1731, 2286, 2614, 2562, 2206, 1894, 1891, 1958, 2014, 2047, 1926, 1651, 1562, 1643, 1640, 1479, 1409, 1479, 1509, 1399, 1462, 1719, 1724, 1280, 836, 828, 1027, 1120, 884, 472, 215, 257, 309, 357, 420, 523, 644, 673, 569, 555, 614, 541, 429, 366, 482, 654, 836, 993, 839, 555, 551, 733, 697, 571, 466, 377, 287, 330, 474, 553, 526, 398, 268, 276, 398, 388, 134, -220, -517, -571, -437, -391, -423, -495, -598, -606, -455, -261, -201, -185, -121, 41, 191, 205, 152, 96, 66, 193, 413, 449, 311, 256, 234, 256, 127, -27, -128, -195, -285, -359, -423, -509, -567, -632, -704, -610, -545, -529, -549, -630, -570, -463, -423, -374, -312, -275, -190, -221, -260, -282, -306, -306, -327, -286, -367, -337, -83, 225, 546, 564, 354, 113, 25, 51, 59, 38, 122, 224, 334, 438, 477, 400, 243, 121, 27, -94, -250, -375, -429, -390, -355, -256, -199, -183, -110, 37, 246, 361, 255, 54, -128, -275, -282, -247, -138, 66, 319, 507, 621, 682, 731, 659, 393, 131, -214, -675, -1126, -1269, -1201, -593, 372, 1092, 1334, 1292, 922, 243, -423, -845, -1158, -1184, -962, -759, -543, -265, -57, 242, 419, 461, 490, 454, 394, 249, 137, 87, 158, 195, 177, 162, 173, 117, 77, 12, -58, 7, 89, 238, 344, 460, 479, 427, 281, 110, -46, -97, 40, 252, 430, 500, 500, 429, 314, 236, 127, 45, 22, 135, 179, 310, 514, 415, 338, 116, -191, -534, -806, -901, -803, -555, -231, 35, 276, 410, 446, 366, 208, -32, -309, -463, -446, -311, -165, -67, -11, -6, -48, -146, -332, -593, -802, -953, -1047, -1055, -1084, -1039, -976, -827, -738, -800, -985, -1153, -1286, -1329, -1286,
-1248, -1254, -1336, -1553, -1728, -1960, -2223, -2575, -3193, -3890, -4709, -5517, -4800, -1908, 1497, 3859, 5235, 5992, 6595, 7511, 8428, 9023, 9244, 9193, 8941, 8630, 8256, 7796, 7124, 6335, 5620, 5040, 4610, 4168, 3566, 2900, 2248, 1661, 1076, 515, -38, -499, -907, -1130, -1213, -1297, -1330, -1442, -1584, -1751, -2010, -2376, -2757, -3124, -3372, -3505, -3506, -3434, -3235, -3082, -2973, -2952, -3059, -3242, -3467, -3617, -3691, -3695, -3600, -3407, -3247, -3032, -2825, -2696, -2558, -2507, -2495, -2482, -2422, -2335, -2158, -1925, -1561, -1210, -916, -780, -698, -689, -641, -516, -368, -182, 27, 279, 423, 552, 586, 541, 481, 431, 403, 428, 431, 472, 503, 553, 611, 737, 788, 765, 592, 415, 332, 247, 277, 285, 300, 299, 308, 284, 281, 258, 252, 219, 175, 149, 145, 175, 199, 199, 228, 284, 361, 412, 447, 455, 434, 424, 406, 381, 376, 396, 396, 372, 385, 388, 373, 395, 426, 425, 470, 505, 527, 548, 525, 454, 322, 190, 55, -4, -88, -161, -231, -282, -235, -198, -119, -30, 30, 59, 58, 37, 26, 22, 63, 116, 178, 155, 155, 137, 144, 99, 68, -6, -24, -33, 2, 19, 22, 14, -71, -140, -227, -262, -303, -348, -293, -258, -215, -141, -98, -74, -52, -63, -55, -99, -75, -46, -38, -15, -8, -33, -77, -46, 0, 45, 95, 104, 84, 93, 73, 109, 123, 175, 225, 291, 377, 439, 449, 435, 378, 290, 226, 174, 117, 56, -10, -60, -97, -141, -137, -123, -43, 11, 51, 76, 110, 70, 53, 0, -20, -44, -24, -2, -5, 35, 41, 96, 78, 74, 65, 36, 25, -50, -143, -178, -196, -151, -102, -36, 6, 20, 10, -13, -62, -147, -202, -223, -244, -278, -252, -232, -150, -104, -51, -10, 36, 68, 78, 107, 76, 86, 118, 87, 105, 112, 138, 166, 194, 224, 244, 217, 254, 223, 242, 269, 273, 254, 222, 234, 185, 194, 235, 253, 273, 320, 321, 302, 276, 264, 223, 197, 208, 182, 161, 166, 139, 124, 87, 22, -33, -99, -141, -208, -199, -198, -176, -150, -85, -33, 7, 24, 20, 22, -35, -75, -79, -92, -72, -59, -7, -1, 3, -25, -73, -87, -170, -216, -252, -307, -350, -378, -396, -389, -400, -417, -488, -531, -549, -576, -572, -592, -616, -666, -690, -746, -779, -894, -1021, -1190, -1387, -1549, -1641, -1501, -1206, -775, -305, 169, 603, 1057, 1548, 1972, 2354, 2692, 2917, 3108, 3262, 3342, 3391, 3376, 3339, 3269, 3198, 3071, 2911, 2734, 2552, 2333, 2166, 1942, 1701, 1490, 1301, 1068, 911, 741, 611, 458, 333, 235, 98, -14, -129, -293, -436, -583, -729, -828, -885, -969, -988, -1043, -1069, -1115, -1226, -1289, -1373, -1412, -1483, -1517, -1542, -1582, -1556, -1541, -1469, -1475, -1491, -1472, -1420, -1400, -1388, -1328, -1214, -1185, -1123, -1005, -906, -840, -781, -705, -648, -561, -464, -447, -387, -309, -222, -177, -181, -136, -113, -125, -121, -114, -79, -59, -61, -46, -51, 4, 38, 22, 5, -11, 11, 29, 5, 0, -18, -23, -36, -17, -16, -10, -8, 1, -40, -27, 19, 9, 10, 2, 25, 65, 70, 61, 63, 99, 87, 126, 144, 129, 127, 178, 168, 224, 250, 230, 233, 237, 228, 228, 274, 302, 316, 329, 316, 261, 210, 154, 122, 85, 47, 30, 6, -19, -16, -16, -10, -6, 31, 27, 35, 43, 80, 114, 147, 116, 140, 200, 214, 203, 222, 221, 216, 232, 184, 177, 156, 133, 130, 127, 107, 96, 52, 40, 30, 44, 33, -9, -24, 12, 7, 4, -6, -12, -31, -34, -26, -34, -34, -56, -54, -90, -128, -110, -126, -116, -124, -132, -118, -134, -104, -101, -85, -58, -42, -14, 11, 40, 56, 48, 79, 71, 48, 6, 10, -26, -41, -56, -77, -98, -108, -147, -119, -129, -112, -63, -53, -34, -44, -35, -36, -65, -77, -68, -91, -87, -51, -71, -60, -97, -96, -113, -129, -131, -150, -144, -171, -176, -153, -148, -136, -131, -143, -144, -166, -206, -207, -212, -262, -293, -304, -331, -329, -331, -327, -339, -308, -301, -284, -299, -273, -256, -242, -254, -241, -246, -206, -185, -148, -167, -163, -127, -113, -110, -88, -65, -56, -38, -27, -28, -36, -12, -25, -15, -11, 18, 1, 1, 8, -10, -39, -56, -58, -106, -107, -84, -91, -88, -105, -125, -155, -138, -142, -154, -137, -137, -117, -151, -81, -88, -78, -48, -10, -30, 8, -15, -2, 13, 55, 46, 39, 50, 56, 58, 56, 32, 3, -28, -62, -88, -147, -183, -232, -256, -284, -319, -359, -390, -423, -458, -473, -507, -519, -558, -585, -581, -611, -680, -755, -791, -836, -824, -818, -805, -748, -673, -542, -438, -291, -154, -1, 177, 335, 503, 649, 765, 876, 970, 1062, 1133, 1155, 1228, 1254, 1254, 1275, 1287, 1236, 1204, 1166, 1118, 1085, 999, 921, 902, 853, 777, 744, 682, 655, 598, 517, 457, 407, 339, 293, 224, 160, 92, 32, -10, -80, -118, -175, -215, -297, -352, -410, -413, -462, -486, -523, -570, -575, -607, -625, -641, -615, -645, -631, -637, -645, -637, -628, -634, -605, -576, -548, -517, -480, -473, -451, -432, -416, -422, -399, -339, -305, -315, -320, -300, -295, -269, -225, -211, -195, -168, -171, -138, -137, -117, -80, -99, -95, -102, -88, -56, -56, -38, -22, -18, 12, 42, 36, 65, 66, 115, 126, 120, 132, 144, 168, 150, 183, 180, 180, 176, 168, 193, 175, 175, 182, 134, 136, 101, 107, 96, 62, 35, 26, 37, 25, 23, -9, -13, -15, -41, -33, -3, -43, -52, -46, -40, -55, -50, -54, -43, -76, -11, 3, 27, 84, 79, 84};
        /// <summary>
        /// Built-in short-tube counterpart of longTubeLarge, read the same way in simulation mode.
        /// </summary>
        private double[] shortTubeLarge = new double[] { 190, 197, 161, 176, 207, 197, 211, 216, 209, 234, 249, 221, 189, 211, 195, 222, 237, 219, 233, 216, 219, 207, 194, 177, 204, 219, 192, 221, 198, 150, 184, 217, 233, 200, 200,
                                                        213, 213, 181, 196, 194, 196, 219, 190, 182, 154, 133, 147, 192, 172, 165, 148, 153, 178, 156, 177, 188, 176, 186, 153, 137, 113, 112, 111, 113, 149, 132, 115, 118, 100, 93, 92, 91, 90, 105, 56,
                                                        71, 64, 88, 94, 59, 70, 68, 49, 81, 113, 82, 108, 94, 88, 102, 85, 65, 81, 77, 101, 87, 94, 109, 115, 112, 85, 81, 80, 78, 80, 90, 89, 96, 106, 93, 89, 100, 83, 106, 89, 109, 109, 120, 108, 112, 78, 62,
                                                        91, 80, 75, 119, 90, 66, 86, 50, 76, 74, 50, 92, 74, 106, 100, 76, 118, 104, 111, 96, 80, 97, 69, 38, 55, 90, 97, 110, 84, 35, 39, 59, 61, 74, 75, 88, 76, 77, 64, 75, 91, 67, 83, 80, 70, 56, 55, 32, 24, 40, 38, 21, 49, 27, -22, 14, 14, 32, 55, 36, 13, 19, 3, 18, 33, 32, 21, -2, -29, -31, -55, -30, -21, 3, -8, -27, -16, -35, -26, -24, -35, -4, -37, -34, -47, 0, 1, -22, -12, -10, -21, -34, -31, -44, -44, -42, -27, -4, -26, -29, -3, -9, 1, -8, -6, -6, -8, 3, -21, -35, -57, -29, -20, -23, -11, 3, 11, 20, -8, -34, -29, 0, 8, -22, -30, -22, -12, 13, 15, -1, 1, 0, -24, 16, -8, -20, 17, 0, 31, 30, 50, 53, 36, 49, 25, 31, 17, 40, 37, 46, 43, 27, 31, 23, 0, 16, 7, 27, 23, 69, 89, 67, 65, 62, 70, 78, 74, 67, 77, 97, 83, 87, 90, 123, 109, 106,
                                                        120, 115, 107, 133, 129, 108, 130, 134, 109, 151, 139, 157, 122, 102, 101, 136, 159, 191, 182, 198, 155, 145, 125, 127, 129, 156, 155, 171, 169, 205, 167, 200, 167, 175, 119, 137, 20, 84,
                                                        1850, -699, 951, 2543, -1429, 1001, 793, -1708, 3038, -1104, 1414, 2790, -3270, 5389, 1121, -3758, 5326, -3909, 94, 4757, -5081, 4459, -713, -3663, 7426, -5898, -568, 4193, -9041, 4643, -722, -7152, 6358, -6972, -1805, 4446, -11847, 2956, -2256, -11514, 6584, -9348, -7394, 5227, -15261, 165, -1451, -18119, 4716, -12625, -14600, 7665, -22168, -6523, -1077, -31060, 5243, -10544, -27871, 6717, -42371, -22936, 14446, -45089, 890, -35842, -114894, 24950, -59040, -149900, 262477, 373791, -59212, -193109, -26635, -21765, -71499, 41134, -12052, -273738, 105110, 710584, 282235, -293977, -96440, -23457, -119959,
                                                        105407, 90535, -212032, -54405, 409155, 325070, -104409, -89780, 15651, -141330, -43204, 100197, -110936, -116577, 214989, 252833, -13571, -72368, 11723, -82493, -98210, 44635, -49807, -151814, 79978, 200697, 25704, -48415, 1499, -53940, -95690, -3995, -14508, -128151, -23079, 134185, 46643, -34777, 9136, -30200, -84327, -27565, -9501, -89085, -64632, 65633, 55315, -24007, 5427, -682, -62367, -33590, -2814, -57592, -67098, 20585, 49620, -5172, 2139, 16952, -32562, -31757, 4118, -27346, -54730, -2241, 38951, 7675, 1957, 22880, -7614, -23516, 4518, -6947, -38216, -14100, 25583, 13024, 1153, 20240, 6733,
                                                        -14317, 2927, 3832, -23019, -17954, 13313, 13546, 1328, 15373, 13726, -6326, 683, 8021, -10760, -16379, 4378, 11339, 1544, 9733, 15004, 106, -267, 8330, -2655, -12480, -879, 8254, 1771, 5061, 13007, 4192, -309, 6946, 2203, -8021, -3492, 5117, 1956, 1923, 9522, 6018, 291, 5043, 4386, -4051, -4030, 2519, 1793, 140, 6064, 6206, 993, 3292, 4881, -1066, -3470, 795, 1593, -550, 3128, 5281, 1581, 1982, 4323, 864, -2339, -123, 1234, -625, 1148, 3950, 1845, 1205, 3433, 1892, -1201, -501, 933, -382, 0, 2569, 1901, 743, 2408, 2232, -215, -521, 605, -126, -521, 1406, 1663, 606, 1575, 2051, 391, -350, 394, 47, -629, 560, 1278, 462, 893, 1696, 769, -116, 257, 242, -473, 32, 861, 394,
                                                        403, 1190, 840, 34, 137, 259, -346, -290, 468, 257, 63, 700, 716, 90, 27, 184, -207, -430, 66, 124, -125, 269, 504, 151, -52, 94, -140, -423, -169, -10, -217, -20, 283, 59, -136, -34, -134, -400, -302, -125, -286, -242, 45, -20, -159, -112, -142, -364, -411, -260, -282, -297, -105, -117, -231, -225, -198, -326, -436, -317, -346, -403, -280, -181, -251, -252, -231, -295, -405, -373, -321,
                                                        -405, -331, -279, -276, -295, -253, -291, -374, -362, -308, -371, -359, -285, -285, -308, -268, -252, -322, -343, -309, -344, -342, -298, -314, -271, -262, -236, -292, -302, -302, -300, -298, -297, -268, -260, -251, -231, -244, -292, -287, -282, -279, -287, -259, -245, -245, -226, -211, -248, -250, -236, -233, -237, -209, -221, -247, -215, -228, -243, -232, -215, -222, -230, -208, -235, -255, -208, -189, -176, -208, -173, -171, -181, -149, -151, -167, -134, -145, -134, -130, -137, -134, -157, -156, -189, -208, -167, -137, -109, -121, -163, -121, -141, -136, -129, -132, -123, -133, -109, -135, -111, -99, -91, -66, -138, -116, -101, -99, -89, -96, -110, -88, -105, -69, -71, -84, -92, -113, -88, -88, -106, -90, -94, -107, -97, -112, -100, -111, -123, -106, -114, -101, -119, -124, -112, -134, -123, -92, -79, -66, -44, -66, -62, -71, -84, -89, -72,
                                                        -49, -70, -51, -52, -55, -53, -64, -52, -54, -79, -89, -61, -32, -51, -62, -54, -51, -53, -42, -57, -43, -39, -51, -53, -46, -42, -31, -28, -46, -46, -34, -32, -59, -34, -79, -80, -67, -25, -66, -77, -41, -43, -53, -34, -62, -66, -52, -35, -56, -74, -52, -72, -68, -81, -87, -101, -84, -56, -27, -40, -43, -57, -36, -35, -38, -52, -62, -46, 5, -5, -56, -63, -96, -71, -67, -61,
                                                        -54, -67, -84, -65, -60, -78, -47, -54, -52, -57, -88, -86, -61, -54, -49, -14, -42, -40, -67, -87, -70, -45, -35, -48, -41, -53, -74, -82, -82, -93, -76, -47, -66, -65, -64, -73, -59, -70, -44, -62, -45, -25, -19, -26, -15, -44, -73, -41, -37, -45, -58, -72, -60, -54, -49, -37, -54, -65, -66, -87, -77, -70, -50, -69, -88, -61, -79, -98, -70, -75, -92, -85, -74, -86, -87, -61, -67, -92, -71, -56, -90, -117, -116, -106, -92, -55, -45, -83, -86, -91, -99, -88, -60, -70, -65, -87, -86, -104, -108, -86, -107, -103, -88, -103, -146, -154, -139, -112, -122, -90, -81, -119, -116, -112, -111, -116, -100, -86, -83, -76, -103, -113, -119, -126, -126, -124, -114, -109, -110, -115, -138, -92, -117, -100, -87, -109, -97, -113, -96, -97, -122, -111, -102, -103, -96, -86, -71, -80, -112, -107, -89, -77, -84, -82, -75, -85, -90, -68, -40, -66, -65, -70, -72, -75, -93, -94, -88, -90, -79, -79, -53, -92, -83, -79, -82, -62, -57, -64, -54, -41, -61, -77, -65, -61, -74, -80, -98, -97, -59, -71, -73, -48, -87, -39, -48, -66, -69, -89, -108, -115, -93, -99, -104, -85, -108,
                                                        -93, -100, -96, -71, -93, -82, -83, -106, -76, -64, -64, -73, -113, -111, -74, -84, -79, -89, -94, -47, -51, -96, -72, -86, -51, -26, -48, -42, -55, -35, -48, -33, -47, -62, -64, -51, -60, -41, -37, -40, -47, -57, -86, -54, -16, -41, -56, -42, -28, -27, -31, -22, -8, -22, -34, -77, -83, -78, -37, -9, -18, -34, -34, -35, -36, -40, -49, -57, -42, -21, 8, -6, -6, 14, 15, 22, 30, 26, 10, 30, 47, 24, 16, 37, 33, 57, 28, 49, -3, 15, 26, 2, 14, 16, 44, 35, 51, 43, 15, 40, 34, 17, 16, 35, 50, 33, 22, 24, 29, 36, 29, 28, 19, 16, 29, 63, 39, 61, 63, 60, 21, 23, 11, 8, 4, 23, 41, 42, 26, 12, 5, 20, -7, 12, 29, 51, 42, 60, 47, 53, 31, 6, 10, 3, 26, 42, 8, 25, 30, 22, 31, 59, 43, 26, -8, -12, 24, -3, 0, 17, -3,
                                                        -15, 0, -12, -2, -18, -21, -24, -4, -24, 24, 12, 19, 11, 2, 17, 7, -20, -1, 17, 19, 21, 11, -5, 10, 6, -8, 4, -28, -7, 17, -18, -4, -3, -15, -19, 0, 9, 4, 9, -30, -43, -38, -30, 14, 9, 6, 9, 14, 9, -5, 18, -28, -47, -25, -32, -29, -37, -11, -36, -36, -7, -13, 0, -26, -26, -64, -49, -49, -18, -23, -14, -29, -57, -78, -86, -60,
                                                        -66, -90, -32, -3, -41, -41, -64, -67, -80, -106, -71, -94, -73, -45, -44, -58, -85, -68, -61, -98, -102, -99, -101, -99, -66, -83, -90, -73, -98, -102, -77, -80, -84, -84, -91, -98, -101, -111, -112, -90, -107, -109, -113, -147, -140, -159, -169, -129, -137, -154, -139, -93, -137, -124, -102, -98, -94, -100, -72, -88, -105, -117, -115, -135, -146, -107, -110, -83, -89, -108, -114,
                                                        -112, -127, -129, -129, -132, -96, -95, -105, -107, -126, -147, -111, -97, -91, -75, -110, -101, -123, -94, -64, -79, -105, -128, -133, -142, -97, -79, -119, -90, -101, -141, -90, -87, -109, -109, -72, -76, -80, -70, -78, -79, -98, -110, -88, -115, -105, -91, -99, -87, -104, -120, -102, -120, -102, -112, -69, -89, -91, -79, -100, -109, -99, -97, -81, -74, -125, -79, -105, -119, -114, -120, -132, -129, -106, -124, -128, -113, -128, -120, -139, -119, -105, -133, -122, -107, -102, -102, -117, -117, -124, -107, -81, -109, -73, -58, -77, -88, -111, -112, -114, -96, -101, -99, -97, -83, -84, -98, -91, -83, -73, -40, -68, -49, -73, -82, -90, -67, -63, -79, -68, -84, -68, -42, -56, -64, -58, -64, -47, -46, -60, -49, -39, -65, -73, -65, -67, -39, -40, -54, -51, -70, -60, -30, -39, -55, -77, -62, -41, -53, -32, -31, -24, -39, -55, -54, -38, -11, 1, -6, 7, -2, 1, 7, 9, 6, -1, 11, 12, -11, 4, 17, 5, 24, 56, 52, 69, 44, 28, 29, 23, 44, 53, 41, 26, 39,
                                                        33, 60, 92, 79, 42, 25, 35, 70, 76, 95, 80, 83, 77, 100, 96, 108, 112, 93, 112, 118, 116, 110, 101, 89, 95, 105, 108, 81, 81, 86, 90, 85, 102, 122, 115, 116, 90, 114, 146, 110, 117, 112, 100, 102, 119, 146, 138, 157, 176, 163, 163, 163, 156, 170, 172, 150, 136, 155, 141, 131, 185, 173, 155, 153, 185, 142, 141, 140, 161, 149, 182, 162, 137, 145, 135, 138, 150, 132, 177, 172, 136, 137, 122, 132, 139, 140, 135, 149, 172, 179, 167, 146, 120, 127, 142, 137, 136, 147, 126, 96, 111, 84, 108, 108, 129, 137, 122, 125, 121, 101, 83, 136, 149,
                                                        127, 139, 131, 109, 113, 119, 94, 82, 102, 74, 88, 76, 79, 78, 87, 86, 99, 78, 89, 67, 74, 81, 98, 89, 78, 96, 45, 60, 86, 40, 36, 18, 11, 45, 62, 73, 82, 90, 67, 68, 77, 80, 61, 75, 91, 83, 103, 130, 114, 87, 78, 36, 32, 78, 92, 93, 108, 109, 86, 80, 81, 77, 78, 68, 120, 97, 93, 97, 84, 78, 93, 91, 88, 78, 83, 72, 80, 73, 57, 79, 79, 64, 42, 22, 27, 56, 94, 85, 73, 63, 42, 20, 36, 29, 39, 51, 25, 16, 16, 9, 15, -8, -21, -18, -33, -31, -43, -20, -27, -32, -33, -55, -80, -124, -96, -54, -46, -34, -69, -101, -84, -99, -93, -100, -87, -126, -129, -98, -117, -117, -115, -117, -99,
                                                        -126, -110, -116, -124, -114, -165, -154, -147, -118, -112, -104, -133, -160, -139, -165, -176, -175, -192, -187, -174, -207, -205, -206, -170, -159, -169, -187, -179, -213, -181, -179, -195, -187, -175, -168, -160, -164, -174, -127, -150, -154, -170, -170, -179, -96, -93, -136, -132, -125, -123, -103, -95, -91, -42, -67, -77, -78, -75, -73, -87, -89, -70, -61, -43, -54, -28, -47, -10, -13, -26, -33, -25, -38, -9, -35, -29, -58, -44, -36, -25, -36, -38, -16, 7, 0, -24, -9, -50, -36, -26, -26, -34, -21, -26, -60, -36, -23, -33, -28, -33, -26, -24, -15, -38, -22, -48, -15, -24, -16, -10, 2, -22, -72, -95, -86, -61, -25, -34, -49, -32, -56, -59, -15, -21, -9, -23, -45, -50, -23, -21, 0, 0, -10, -2, 12, 19, 13, 1, -10, 12, 14, 31, 47, 66, 75, 64, 68, 45,
                                                        46, 48, 72, 80, 71, 46, 87, 62, 75, 75, 56, 95, 111, 96, 97, 124, 119, 104, 108, 112, 115, 112, 108, 124, 153, 159, 155, 166, 193, 165, 144, 160, 137, 153, 185, 186, 178, 173, 162, 191, 178, 178, 180, 187, 142 };
        /// <summary>
        /// Recorded waveforms stored by AddData, one per tube length and diameter; MainReflWin
        /// reads 2048 samples from the pair matching its diameter argument.
        /// </summary>
        private double[] waveFormLongTubeLarge;
        private double[] waveFormShortTubeLarge;
        private double[] waveFormLongTubeSmall;
        private double[] waveFormShortTubeSmall;

        /// <summary>
        /// Set through Simulation; when true the built-in arrays replace the recorded ones.
        /// </summary>
        private Boolean simulationMode = false;
        /// <summary>
        /// When true MainReflWin negates the recorded waveforms; simulated data is not negated.
        /// </summary>
        private Boolean reverseData = false;
        /// <summary>
        /// When true each successful calibration writes a time-stamped file into the fixed
        /// directory used in MainReflWin.
        /// </summary>
        private Boolean saveCalibrationFile = true;
    
        public WbrCalibration() { }

        /// <summary>
        /// Runs the full calibration for one diameter and returns output with CalibrationDone set.
        /// AddData must have stored the matching long and short tube waveforms unless simulation is
        /// on. Every exception in the body, including those thrown on purpose by CalcWeightings and
        /// TubeLength, is caught and reported as CalibrationDone false, with whatever output
        /// already holds.
        /// </summary>
        public CalibrationOutput MainReflWin(Boolean useLargeDiameter)
        {

            try
            {
                // Loading has to come first because the diameter selection and every later step
                // read config and tubeData; output is passed by reference, so LoadSettings can
                // replace it.
                calibrator.LoadSettings(useLargeDiameter, ref config, ref tubeData, ref airVec, ref output);

                // The half length is forced to 1024 bins whatever the loaded value; the
                // 2048-sample copy below and the 1024-entry decimated arrays are sized to match
                // it.
                config.nd2 = 1024;
                double invert = 1;

                // invert becomes -1 only when reverseData is set, flipping the polarity of
                // recorded waveforms.
                if (reverseData) invert = -1; 
    

                // These new arrays replace anything set through WaveFormTube1 or WaveFormTube2, so
                // those setters have no effect on this run.
                output.waveformTube1 = new double[2048];
                output.waveformTube2 = new double[2048];

                // Copies the diameter-specific settings into the generic fields; MainReflWinCalib,
                // TubeLength and CalcCalTubeLengths read only the generic ones.
                if (useLargeDiameter)
                {
                    tubeData.TubeDiam = tubeData.LargeTubeDiameter;
                    tubeData.LongTubeLength = tubeData.LargeLongTubeLength;
                    tubeData.ShortTubeLength = tubeData.LargeShortTubeLength;
                    config.InitialChi = config.LargeInitialChi;
                    tubeData.nh = tubeData.nhLarge;
                    tubeData.nm1 = tubeData.nm1Large;
                    tubeData.nm2 = tubeData.nm2Large;
                    tubeData.StartAmp = tubeData.LargeStartAmp;
                    tubeData.EndAmp = tubeData.LargeEndAmp;
                    tubeData.EndIncident = tubeData.LargeEndIncident;
                }
                else
                {
                    tubeData.TubeDiam = tubeData.SmallTubeDiameter;
                    tubeData.LongTubeLength = tubeData.SmallLongTubeLength;
                    tubeData.ShortTubeLength = tubeData.SmallShortTubeLength;
                    config.InitialChi  = config.SmallInitialChi;
                    tubeData.nh = tubeData.nhSmall;
                    tubeData.nm1 = tubeData.nm1Small;
                    tubeData.nm2 = tubeData.nm2Small;
                    tubeData.StartAmp = tubeData.SmallStartAmp;
                    tubeData.EndAmp = tubeData.SmallEndAmp;
                    tubeData.EndIncident = tubeData.SmallEndIncident;
                }

                // Exactly 2048 samples are taken; a missing or shorter AddData array throws here
                // and the catch reports failure.
                for (int i = 0; i < 2048; i++)
                {
                    if (simulationMode)
                    {
                        output.waveformTube1[i] = longTubeLarge[i];
                        output.waveformTube2[i] = shortTubeLarge[i];
                    }
                    else if (useLargeDiameter)
                    {
                        output.waveformTube1[i] = invert * waveFormLongTubeLarge[i];
                        output.waveformTube2[i] = invert * waveFormShortTubeLarge[i];
                    }
                    else
                    {
                        output.waveformTube1[i] = invert * waveFormLongTubeSmall[i];
                        output.waveformTube2[i] = invert * waveFormShortTubeSmall[i];
                    }
                    
                }

                // Altitude 0 makes DensityAltitudeFactor return 1, so air density then depends on
                // temperature only.
                config.Altitude = 0;

                double[] calTubeLengths;

                // Estimates both tube lengths from the repetition period of each waveform; they
                // are the optimizer's starting point. If the estimate fails the run returns early
                // with CalibrationDone false and writes no file.
                if (CalcCalTubeLengths(0,2,out calTubeLengths) == false)
                {
                    output.CalibrationDone = false;
                    return output;
                }
                else
                {
                    output.q0_f_dec = new Complex[1024];
                    output.r0_dec = new Complex[1024];

                    // Fits the lengths and chi, then computes the smoothed reflection coefficient;
                    // results come back as decimated arrays plus values stored in config and
                    // output.
                    MainReflWinCalib(calTubeLengths, out Complex[] q0_fDec, out Complex[] r0Dec, out double chi, out int ixloLowDec, out int ixloHiDec, out int iPeakIncident, ref output);
                    // Band limits and the incident peak index are kept in config so they go into
                    // the calibration file.
                    config.PeakIncident = iPeakIncident;
                    config.ixloHiDec = ixloHiDec;
                    config.ixloLowDec = ixloLowDec;
                    config.PeakIncident = iPeakIncident;

                    // Copies 1024 decimated bins, which needs config.BufferSizeEval of at least
                    // 1024; a smaller value makes the index throw and the run is reported as
                    // failed.
                    for (int i = 0; i < 1024; i++)
                    {
                        output.q0_f_dec[i] = q0_fDec[i];
                        output.r0_dec[i] = r0Dec[i];
                    }

                    // Final optimizer values, stored in config by MainReflWinCalib, are copied
                    // onto the output.
                    output.FinalChi = config.FinalChi;
                    output.FinalLen1 = config.FinalLen1;
                    output.FinalLen2 = config.FinalLen2;
                    output.FinalErrorRMS = config.FinalErrorRMS;

                    if (useLargeDiameter) output.TubeDiameter = tubeData.LargeTubeDiameter;
                    else output.TubeDiameter = tubeData.SmallTubeDiameter;

                    // Calibration files go into this fixed directory, which is created when
                    // missing even if saving is off.
                    string directoryPath = @"c:\WBT";

                    if (!Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);
                    DateTime currentTime = System.DateTime.Now;
                    string saveFileName = "";   
                                                      
                    // The name has the form WBT_CAL_yyyy_MM_dd__HH_mm_ss with month, day, hour,
                    // minute and second padded to two digits, and the extension .lcl for the large
                    // diameter or .scl for the small one.
                    if (saveCalibrationFile)
                    {
                        string year = currentTime.Year.ToString();
                        string month;
                        if (currentTime.Month < 10) month = "0" + currentTime.Month.ToString();
                        else month = currentTime.Month.ToString();

                        string day;
                        if (currentTime.Day < 10) day = "0" + currentTime.Day.ToString();
                        else day = currentTime.Day.ToString();

                        string hour;
                        if (currentTime.Hour < 10) hour = "0" + currentTime.Hour.ToString();
                        else hour = currentTime.Hour.ToString();

                        string minute;
                        string second;

                        if (currentTime.Minute < 10) minute = "0" + currentTime.Minute.ToString();
                        else minute = currentTime.Minute.ToString();

                        if (currentTime.Second < 10) second = "0" + currentTime.Second.ToString();
                        else second = currentTime.Second.ToString();

                        string timeString = year + "_" + month + "_" + day + "__" + hour + "_" + minute + "_" + second;

                        timeString = timeString.Replace(@":", "_");
                        timeString = timeString.Replace(@"-", "_");
                        timeString = timeString.Replace('\\', '_');
                      
                        if (useLargeDiameter) saveFileName = @"\WBT_CAL_" + timeString + ".lcl";
                        else saveFileName = @"\WBT_CAL_" + timeString + ".scl";

                        saveFileName = saveFileName.Replace(@":", @"-");

                        // Writes settings, tube data, air values and results together; if this
                        // throws, the catch marks the run failed although the fit itself finished.
                        calibrator.WriteCalibrationFile(directoryPath + saveFileName, config, tubeData, airVec, output);
                    }
                }
            }
            catch
            {
                output.CalibrationDone = false;
                return output;
            }

            // Reached only when nothing threw and the length estimate succeeded; the flag is set
            // even when saving is off.
            output.CalibrationDone = true;
            return output;
        }

        /// <summary>
        /// Core of the calibration. Builds the frequency axes and analysis band, cuts the waveforms
        /// into incident and total spectra (TubeLength), applies the microphone gain, computes
        /// weights and runs FMinSearch over both lengths and chi. With the fitted values it
        /// recomputes both tubes' reflection coefficients, blends, smooths and caps them, and
        /// decimates r0, q0 and the tube impedance to BufferSizeEval points. It sets the shared
        /// fields OptimizeChi depends on and writes into config, tubeData and output.
        /// </summary>
        private void MainReflWinCalib(double[] tubeLengths, out Complex[] q0_fDec, out Complex[] r0Dec, out double chi, out int ixloLowDec, out int ixloHiDec, out int iPeakIncident, ref CalibrationOutput calOutput)
        {
            double sRate = config.SampleRate;
            nnC = config.BufferSize;
            nd2C = config.nd2;
            myFreqsC = new double[nd2C + 1];
            Complex[] r0_1C;
            Complex[] r0_2C;

            // Bin k of the full transform lies at k·SampleRate/BufferSize; for example 48000 and
            // 2048 give 23.4375 per bin.
            for (int k = 0; k <= nd2C; k++) myFreqsC[k] = sRate / nnC * k;

            // Second, coarser grid of BufferSizeEval points; nnnf0 is the number of
            // full-resolution bins per coarse bin, e.g. 2048 and 1024 give 2.
            int nd2p = config.BufferSizeEval;
            int nd2pP1 = nd2p / 2;
            double[] myFreqsP = new double[nd2pP1 + 1];
            for (int k = 0; k <= nd2pP1; k++) myFreqsP[k] = sRate / nd2p * k;
            int nnnf0 = (int)Math.Floor(nnC / (double)nd2p);

            double freqlo = config.AnalysisFreqLow;
            double freqhi = config.AnalysisFreqHi;
            int ixLowP = 0;
            int ixHiP = 0;
            double dxLowP = double.MaxValue;
            double dxHiP = double.MaxValue;

            // Picks the coarse bin nearest AnalysisFreqLow and steps down one if it lies above, so
            // the band starts at or below the requested low frequency.
            for (int i = 0; i < myFreqsP.Length; i++)
            {
                if (Math.Abs(myFreqsP[i] - freqlo) < dxLowP)
                {
                    dxLowP = Math.Abs(myFreqsP[i] - freqlo);
                    ixLowP = i;
                }
            }
            if (myFreqsP[ixLowP] > freqlo) ixLowP = ixLowP - 1;

            // Picks the coarse bin nearest AnalysisFreqHi and steps up one if it lies below, so
            // the band reaches at least the requested high frequency.
            for (int i = 0; i < myFreqsP.Length; i++)
            {
                if (Math.Abs(myFreqsP[i] - freqhi) < dxHiP)
                {
                    dxHiP = Math.Abs(myFreqsP[i] - freqhi);
                    ixHiP = i;
                }
            }
            if (myFreqsP[ixHiP] < freqhi)  ixHiP = ixHiP + 1;
            // Coarse band limits are scaled by nnnf0 to full resolution; e.g. coarse bins 5..20
            // with nnnf0 2 give ixlo = 10..40, 31 entries.
            int ixlo0 = nnnf0 * ixLowP;
            int ixloL = nnnf0 * ixHiP;
            // Decimated limits are one below the coarse indices; the decimation loop at the end
            // adds the one back when it writes r0Dec and q0_fDec.
            ixloLowDec = ixLowP - 1;
            ixloHiDec = ixHiP - 1;
            int iL = ixloL - ixlo0 + 1;

            ixlo = new int[iL];

            for (int i = 0; i < iL; i++) ixlo[i] = ixlo0 + i;

            double temperature = config.Temperature;
            double altitude = config.Altitude;
            double tubeDiam = tubeData.TubeDiam;
            double startAmp = tubeData.StartAmp;
            double endAmp = tubeData.EndAmp;
            double endIncident = tubeData.EndIncident;
            double thresholdEndSample = tubeData.ThresholdEndSample;
            double mult1 = tubeData.Mult1;
            double mult2 = tubeData.Mult2;
            double mult3 = tubeData.Mult3;
            // Starting chi is the diameter-specific initial value chosen in MainReflWin;
            // FMinSearch refines it.
            chi = config.InitialChi;
            swWeights = 1;
            swCalib = config.swCalib;
            int swThreshold = config.swThreshold;
            // AirParams has to run before IdealTubeInit, which reads the air values from airVec.
            AirParams(temperature, altitude);
            double cc = airVec.c;
            diamTest = tubeDiam;

            // First tube model, built with the starting chi; TubeLength uses its propagation
            // constants for the first reflection estimates.
            IdealTubeInit(myFreqsC, tubeDiam, nnC, nd2C, chi, 1, out Complex[] gammaTubeC, out Complex[] zcTubeC);

            double[] waveformTube1 = output.waveformTube1;
            double[] waveformTube2 = output.waveformTube2;

            // Max1 ends as the largest absolute sample of the long-tube waveform and sets the
            // threshold scale below.
            double Max1 = 0;

            // find the peak of the incident pulse
            for (int i = 0; i < waveformTube1.Length; i++)
            {
                if (Math.Abs(waveformTube1[i]) > Max1)
                {
                    Max1 = Math.Abs(waveformTube1[i]);
                    iPeakIncident = i;
                }
            }

            int nend12, nend22, n0i2;

            // Thresholds from tubeData are scaled by the measured peak divided by 350, so they
            // follow the recording level; e.g. Max1 = 700 doubles StartAmp, EndAmp and
            // EndIncident.
            double irScale = Max1 / 350;
            startAmp = startAmp * irScale;
            endAmp = endAmp * irScale;
            endIncident = endIncident * irScale;

            // Finds the incident and total-response windows, fills the shared fields q0_f, ptot1_f
            // and ptot2_f with their spectra, and records the incident window in output.
            TubeLength(gammaTubeC, nnC, nd2C, cc, sRate, tubeLengths[0], tubeLengths[1], waveformTube1, waveformTube2, startAmp, endAmp, endIncident, thresholdEndSample, swThreshold, out nend12, out nend22, out n0i2, out double[] q0_t2, out q0_f, out double[] time_ptot12, out ptot1_f, out double[] time_ptot22, out ptot2_f, out Complex[] r0_12, out Complex[] r0_22);

            iPeakIncident = 0;

            // Gets the complex microphone correction for each bin; with the time-domain switch set
            // to 1 its impulse response is also computed.
            ProcessMicCalib(myFreqsC, nnC, 1, 0, out Complex[] gain_C, out double[] impulseResponse_C, out double nNonZero_C, out double nGroup_C, out double nGroupReal_C);

            double zSum = 0;

            // Each spectrum is multiplied bin by bin by the microphone gain before weighting and
            // fitting; all three arrays and gain_C have BufferSize entries.
            for (int i = 0; i < q0_f.Length; i++)
            {
                q0_f[i] = q0_f[i] * gain_C[i];
                ptot1_f[i] = ptot1_f[i] * gain_C[i];
                ptot2_f[i] = ptot2_f[i] * gain_C[i];
                zSum = zSum + (ptot1_f[i].Magnitude * ptot1_f[i].Magnitude);
            }

            // The weighting multipliers are fixed here, overriding the loaded values, and written
            // back into tubeData so the saved file records the values used.
            mult1 = 2.2;
            mult2 = 1.3;
            mult3 = 1;
            tubeData.Mult1 = mult1;
            tubeData.Mult2 = mult2;
            tubeData.Mult3 = mult3;
            tubeData.chiSW = 1;

            // Weights are computed once and stay fixed for every trial point of the optimizer.
            w2 = CalcWeightings(q0_f, ptot2_f, ixlo, mult1, mult2, mult3, nnC);

            // Nelder-Mead search over (long length, short length, chi) from the estimated lengths
            // and the initial chi; err is the objective value at the best point.
            FMinSearch("OptimizeChi", tubeLengths, chi, 3, out double[] autoTubeLengths, out double err, out double exitFlag, out OutputValue outValue);

            // The model is rebuilt with the fitted chi so the final reflection coefficients and
            // the stored impedance match it.
            chi = autoTubeLengths[2];
            IdealTubeInit(myFreqsC, tubeDiam, nnC, nd2C, chi, 1, out gammaTubeC, out zcTubeC);

            tubeLengths[0] = autoTubeLengths[0];
            tubeLengths[1] = autoTubeLengths[1];
            tubeData.Chi = chi;

            //--------------------------------------------------------------------

            calOutput.zcTube = new Complex[zcTubeC.Length];
            for (int i = 0; i < zcTubeC.Length; i++)
            {
                calOutput.zcTube[i] = new Complex(zcTubeC[i].Real, zcTubeC[i].Imaginary);
            }



            // err divided by twice the band length, then the square root; e.g. err 0.08 over 40
            // band bins gives sqrt(0.001) ≈ 0.0316.
            double idxRMSErr = Math.Sqrt(err / (2 * ixlo.Length));

            config.FinalChi = chi;
            config.FinalLen1 = tubeLengths[0];
            config.FinalLen2 = tubeLengths[1];
            config.FinalErrorRMS = idxRMSErr;

            // Recomputes each tube's reflection coefficient with the fitted lengths and blends
            // them with the fixed weights w2.
            Complex[] gammaIdeal = IdealTubeRefl(gammaTubeC, tubeLengths[0], nnC, nd2C);

            r0_1C = ProcessCalcTube(ptot1_f, q0_f, gammaIdeal);

            gammaIdeal = IdealTubeRefl(gammaTubeC, tubeLengths[1], nnC, nd2C);

            r0_2C = ProcessCalcTube(ptot2_f, q0_f, gammaIdeal);

            Complex[] r0mix = AvgR0e(w2, r0_1C, r0_2C, swWeights);

            // Linear-axis smoothing widths come from the diameter-specific tube settings; the
            // log-axis widths below follow config.UseLargeDiam rather than the useLargeDiameter
            // argument of MainReflWin.
            int nm1Sw = tubeData.nm1;
            int nm2Sw = tubeData.nm2;
            int nhSw = tubeData.nh;

            Complex[] r0 = new Complex[r0mix.Length];
            Array.Copy(r0mix, r0, r0mix.Length);

            int nm1Sp;
            int nm2Sp;
            int nhSp;

            if (config.UseLargeDiam)
            {
                nm1Sp = config.nm1logLarge;
                nm2Sp = config.nm2logLarge;
                nhSp = config.nhlogLarge;
            }
            else
            {
                nm1Sp = config.nm1logSmall;
                nm2Sp = config.nm2logSmall;
                nhSp = config.nhlogSmall;
            }

            // Log-spaced grid starting at 125 over 7 octaves with FracOctLog points per octave;
            // e.g. FracOctLog 3 gives 125, about 157.5, about 198.4, 250 and so on, reaching about
            // 12699 at index 20.
            double fstart = 125;
            double frange = 7;
            double factOc = config.FracOctLog;
            double[] splineFreqs = new double[(int)(frange * factOc + 1)];

            for (int k = 0; k < frange * factOc; k++)
                splineFreqs[k] = fstart * Math.Pow(2, k / factOc);

            // Finds the grid points nearest the band's lowest and highest frequency; the points
            // between them, inclusive, become the log axis used for smoothing.
            int kendSp = 0;
            int kbeginSp = 0;
            double dxEnd = double.MaxValue;
            double dxBegin = double.MaxValue;
            double fhi = myFreqsC[ixlo[ixlo.Length - 1]];
            double flo = myFreqsC[ixlo[0]];
            for (int k = 0; k < splineFreqs.Length; k++)
            {
                var fspline = splineFreqs[k];
                if (Math.Abs(fspline - fhi) < dxEnd)
                {
                    dxEnd = Math.Abs(fspline - fhi);
                    kendSp = k;
                }
                if (Math.Abs(fspline - flo) < dxBegin)
                {
                    dxBegin = Math.Abs(fspline - flo);
                    kbeginSp = k;
                }
            }

            double[] xFit = new double[kendSp - kbeginSp + 1];
            double[] xFreq = new double[xFit.Length];
            for (int k = kbeginSp; k <= kendSp; k++)
            {
                xFit[k - kbeginSp] = k;
                xFreq[k - kbeginSp] = splineFreqs[(int)xFit[k - kbeginSp]];
            }

            for (int k = 0; k < nnC; k++) r0[k] = r0mix[k];


            // Stored in config, so the saved file records this smoother setting.
            config.swLinearSmoother = 2;

            // Smooths only the band bins and writes them back in place; ixlo is contiguous, so
            // entry k goes to bin ixlo[0] + k, while bins outside the band keep the blended,
            // unsmoothed values.
            Complex[] r0Smoothed = MedianLinLogFiltSpline(r0mix, ixlo, xFreq, nm1Sw, nm2Sw, nhSw, nm1Sp, nm2Sp, nhSp, 0);

            for (int k = 0; k < ixlo.Length; k++) r0[k + ixlo[0]] = r0Smoothed[k];
                  
            


            // A bin with magnitude above 1 is scaled to magnitude 1 with its phase kept; e.g. 1.2
            // at 30 degrees becomes 1 at 30 degrees.
            for (int k = 0; k < nnC; k++)
            {
                if (r0[k].Magnitude > 1)
                {
                    r0[k] = r0[k] / (Complex)r0[k].Magnitude;
                }
            }

            //---------------------------------------------------------
            output.r0 = r0;

            output.q0_f = q0_f;

            r0Dec = new Complex[nd2p];
            q0_fDec = new Complex[nd2p];

            output.zcTube_dec = new Complex[nd2p];

            // Decimated impedance: coarse bin k below the midpoint takes full-resolution bin
            // nnnf0·k, and bins above are conjugates of their mirror; e.g. with BufferSizeEval
            // 1024, bin 1000 is the conjugate of bin 24.
            for (int k = 0; k < nd2p; k++)
            {
                if (k < nd2pP1)
                {
                    output.zcTube_dec[k] = zcTubeC[nnnf0 * k];
                }
                else
                    output.zcTube_dec[k] = Complex.Conjugate(output.zcTube_dec[nd2p - k]);

            }



            // Only the band is transferred: with nnnf0 2, coarse index j = k + 1 gets full bin 2k
            // + 2 = 2j, e.g. k = 4 fills r0Dec[5] from r0[10]. Indices above the midpoint are
            // conjugate mirrors, and every other index stays zero.
            for (int k = 0; k < nd2p; k++)
            {
                if (k >= ixloLowDec && k <= ixloHiDec)
                {
                    r0Dec[k + 1] = r0[nnnf0 * k + 2];
                    q0_fDec[k + 1] = q0_f[nnnf0 * k + 2];
                }
                else if (k > nd2pP1)
                {
                    r0Dec[k] = Complex.Conjugate(r0Dec[nd2p - k]);
                    q0_fDec[k] = Complex.Conjugate(q0_fDec[nd2p - k]);
                }
            }
        }


        
        /// <summary>
        /// Smooths the band of r0 in two ways and joins them: a linear-axis median and Hamming
        /// filter (MedianFilt) on magnitude-capped values below a split frequency, and a log-axis
        /// spline filter (MedianFiltSpline) on the raw values above it, with a Hann crossfade
        /// between. Returns one value per ixlo entry, each with magnitude at most 1.
        /// </summary>
        private Complex[] MedianLinLogFiltSpline(Complex[] r0, int[] ixlo, double[] flogs, int nm1, int nm2, int nh, int nm1SP, int nm2SP, int nhSP, int swHH)
        {
            Complex[] r0_s2 = new Complex[ixlo.Length];

            // Full-resolution bin spacing; nh of these bins give the linear smoother's half-width
            // in frequency.
            double df = myFreqsC[1] - myFreqsC[0];

            int nPTot = flogs.Length;
            int[] i1 = new int[nPTot - nhSP];
            int[] i2 = new int[nPTot - nhSP];
            int[] swAps = new int[nPTot - nhSP];
            double[] dfs = new double[nPTot - nhSP];
            int kaps = -1;
            bool setKaps = true;
            // Each log point's span of nhSP log steps is compared with nh linear bins, and kaps is
            // the first point whose span is wider; e.g. df 10 and nh 5 give a limit of 50.
            for (int i = 0; i < nPTot - nhSP; i++)
            {
                i1[i] = i;
                i2[i] = nhSP + i;
                dfs[i] = flogs[i2[i]] - flogs[i1[i]];
                if (dfs[i] > df * nh)
                {
                    swAps[i] = 1;
                    if (setKaps)
                    {
                        kaps = i;
                        setKaps = false;
                    }
                }
                else
                    swAps[i] = 0;
            }


            double fsplitHiT; // first frequency at which the frequency axis becomes logarithmic

            // If no span is wider, the split lies one bin beyond the band, so only the linear
            // smoother is used.
            if (kaps != -1)
                fsplitHiT = flogs[kaps];
            else
                fsplitHiT = myFreqsC[ixlo[ixlo.Length - 1]] + df;


            int ixSp = -1;

            // ixSp is the first band position at or above the split frequency, or -1 when there is
            // none.
            for (int i = 0; i < ixlo.Length; i++)
            {
                if (myFreqsC[ixlo[i]] >= fsplitHiT)
                {
                    ixSp = i;
                    break;
                }
            }

            double minAmp = double.MaxValue;
            for (int i = 0; i < ixlo.Length; i++)
            {
                if (minAmp > r0[ixlo[i]].Magnitude)
                    minAmp = r0[ixlo[i]].Magnitude;
            }

            minAmp = Math.Min(minAmp, 1);
            // For the linear smoother each band value keeps its phase and has its magnitude capped
            // at 1, e.g. 1.3 becomes 1 and 0.7 stays; the log smoother below gets the uncapped r0.
            for (int i = 0; i < ixlo.Length; i++)
            {
                minAmp = Math.Min(r0[ixlo[i]].Magnitude, 1);

                r0_s2[i] = (r0[ixlo[i]] / (Complex)r0[ixlo[i]].Magnitude) * (Complex)minAmp;
            }

            Complex[] r0_sLin2 = MedianFilt(r0_s2, nm1, nm2, nh);
            Complex[] r0_sLog2 = MedianFiltSpline(r0, ixlo, flogs, nm1SP, nm2SP, nhSP);


            // Crossfade only when the split falls after the first band position; for ixSp of 0 or
            // -1 the linear result is used throughout.
            if (ixSp > 0)
            {

                // The crossover covers up to nh positions before the split and up to nhSP from it
                // onward, limited by the band edges, and uses the rising first half of an
                // odd-length Hann window, from 0 to 1. Example: nh 5, nhSP 3, ixSp 20 and 60 band
                // bins give nEndLin 5, nEndLog 3 and nine weights over positions 15..23.
                int nEndLin = Math.Min(nh, ixSp - 1);
                int nEndLog = Math.Min(nhSP, ixlo.Length - ixSp);

                int nt2 = 2 * (nEndLin + nEndLog + 1) - 1;
                double[] w = Hann(nt2);


                double[] wCrossOver = new double[nEndLin + nEndLog + 1];

                int[] kxlo = new int[nEndLin + nEndLog + 1];

                for (int i = 0; i < nEndLin + nEndLog + 1; i++)
                {
                    wCrossOver[i] = w[i];
                    kxlo[i] = (ixSp - nEndLin) + i;
                }

                int swHann = ixSp - nEndLin - 1;

                // Starts from the log result everywhere, blends within the crossover, then
                // restores the linear result at positions 0..swHann (0..14 in the example).
                for (int i = 0; i < ixlo.Length; i++)
                    r0_s2[i] = r0_sLog2[i];

                foreach (var k in kxlo)
                {
                    r0_s2[k] = (1 - wCrossOver[k - kxlo[0]]) * r0_sLin2[k] + wCrossOver[k - kxlo[0]] * r0_sLog2[k];
                }

                if (swHann > 0)
                {
                    for (int i = 0; i <= swHann; i++)
                    {
                        r0_s2[i] = r0_sLin2[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < ixlo.Length; i++)
                    r0_s2[i] = r0_sLin2[i];
            }


            // Final cap: any smoothed value above magnitude 1 is scaled to 1 with its phase kept.
            for (int i = 0; i < ixlo.Length; i++)
                if (r0_s2[i].Magnitude > 1)
                    r0_s2[i] = r0_s2[i] / r0_s2[i].Magnitude;

            return r0_s2;
        }

        /// <summary>
        /// Log-axis smoother: fits splines through the real and imaginary parts of r0 over the
        /// band, samples them on the log grid, filters those samples with MedianFilt and
        /// interpolates the result back to every band bin.
        /// </summary>
        private Complex[] MedianFiltSpline(Complex[] r0, int[] ixlo, double[] flogs, int nm1SP, int nm2SP, int nhSP)
        {
            Spline spl = new Spline();

            double[] newFreqs1;
            bool appendZero = false;
            int lenStart = flogs.Length;
            int sw = 0;

            // If the band starts below the first log point, its first frequency is prepended (sw
            // shifts the copy by one); if it ends above the last, its last frequency is appended,
            // so the filtered grid spans every band bin for the interpolation back.
            if (myFreqsC[ixlo[0]] < flogs[0])
            {
                appendZero = true;
                lenStart = lenStart + 1;
                sw = 1;
            }

            bool appendUpper = false;
            if (myFreqsC[ixlo[ixlo.Length - 1]] > flogs[flogs.Length - 1])
            {
                appendUpper = true;
                lenStart = lenStart + 1;
            }


            newFreqs1 = new double[lenStart];

            if (appendZero)
            {
                newFreqs1[0] = myFreqsC[ixlo[0]];
            }

            for (int i = 0; i < flogs.Length; i++)
                newFreqs1[i + sw] = flogs[i];

            if (appendUpper == true)
            {
                newFreqs1[lenStart - 1] = myFreqsC[ixlo[ixlo.Length - 1]];
            }

            double[] x = new double[ixlo.Length];
            double[] y1 = new double[ixlo.Length];
            double[] y2 = new double[ixlo.Length];

            for (int i = 0; i < ixlo.Length; i++)
            {
                x[i] = myFreqsC[ixlo[i]];
                y1[i] = r0[ixlo[i]].Real;
                y2[i] = r0[ixlo[i]].Imaginary;
            }

            Complex[] medianData1 = new Complex[newFreqs1.Length];

            double[] ts1, ts2;

            // spline_NAK builds coefficients for the real and imaginary parts separately, and
            // splint_STARTZERO evaluates them at each grid frequency.
            spl.spline_NAK(x, y1, out ts1);
            spl.spline_NAK(x, y2, out ts2);

            for (int i = 0; i < newFreqs1.Length; i++)
            {
                double r0_x1 = spl.splint_STARTZERO(x, y1, ts1, x.Length, newFreqs1[i]);
                double r0_y1 = spl.splint_STARTZERO(x, y2, ts2, x.Length, newFreqs1[i]);

                medianData1[i] = new Complex(r0_x1, r0_y1);

            }

            // Filtering runs on the grid points, so nm1SP, nm2SP and nhSP count log points, not
            // bins.
            Complex[] r0_s_data1 = MedianFilt(medianData1, nm1SP, nm2SP, nhSP);

            double[] yOut1 = new double[r0_s_data1.Length];
            double[] yOut2 = new double[r0_s_data1.Length];

            for (int i = 0; i < medianData1.Length; i++)
            {
                yOut1[i] = r0_s_data1[i].Real;
                yOut2[i] = r0_s_data1[i].Imaginary;
            }

            double[] r0_s_re_2 = new double[ixlo.Length];
            double[] r0_s_im_2 = new double[ixlo.Length];
            // Spline.Inrterpolate maps the filtered grid values back to the frequency of each band
            // bin.
            for (int i = 0; i < ixlo.Length; i++)
            {
                r0_s_re_2[i] = spl.Inrterpolate(newFreqs1, yOut1, myFreqsC[ixlo[i]]);
                r0_s_im_2[i] = spl.Inrterpolate(newFreqs1, yOut2, myFreqsC[ixlo[i]]);
            }

            Complex[] r0_s_2 = new Complex[ixlo.Length];
            for (int i = 0; i < ixlo.Length; i++)
            {
                r0_s_2[i] = new Complex(r0_s_re_2[i], r0_s_im_2[i]);
            }

            return r0_s_2;

        }

        /// <summary>
        /// Two-pass smoother: a median of half-width nm1 followed by polar Hamming smoothing gives
        /// the trend; the residual x minus trend is median filtered with half-width nm2 and
        /// Hamming-smoothed on its real and imaginary parts, then added back. Output length equals
        /// input length.
        /// </summary>
        private Complex[] MedianFilt(Complex[] x, int nm1, int nm2, int nh)
        {
            Complex[] median1 = MyMedian(x, nm1);
            Complex[] hamming1 = MyHammingPolar(median1, nh);

            Complex[] median2Data = new Complex[x.Length];

            for (int i = 0; i < x.Length; i++) median2Data[i] = x[i] - hamming1[i];

            Complex[] median2 = MyMedian(median2Data, nm2);
            Complex[] hamming2 = MyHamming(median2, nh);

            Complex[] medianFilt = new Complex[x.Length];
            for (int i = 0; i < x.Length; i++) medianFilt[i] = hamming1[i] + hamming2[i];

            return medianFilt;
        }


        /// <summary>
        /// Smooths the phase (atan2 angle in radians) and the log10 magnitude with a Hamming window
        /// of 2·nh + 1 taps and rebuilds complex values from them. Near both ends the window is cut
        /// to the available samples and divided by the sum of the taps used.
        /// </summary>
        private Complex[] MyHammingPolar(Complex[] x, int nh)
        {
            int nn = (2 * nh + 1);
            int nt = x.Length;

            double[] phix = new double[nt];
            double[] absx = new double[nt];
            double[] logabsx = new double[nt];
            double[] w = new double[nn];
            double botl10 = -5;
            int[] bsAboveBot = new int[nt];

            for (int i = 0; i < nt; i++)
            {
                phix[i] = Math.Atan2(x[i].Imaginary, x[i].Real);
                absx[i] = x[i].Magnitude;
                if (absx[i] > 10 * botl10)
                    bsAboveBot[i] = 1;
                else
                    bsAboveBot[i] = 0;


            }

            for (int i = 0; i < nt; i++)
            {
                logabsx[i] = Math.Log10(absx[i]);
            }

            // Hamming taps 0.54 − 0.46·cos(2πi/(nn − 1)); e.g. nh 2 gives 0.08, 0.54, 1, 0.54,
            // 0.08.
            for (int i = 0; i < nn; i++)
            {
                w[i] = 0.54 - 0.46 * Math.Cos(2 * Math.PI / (nn - 1) * i);
            }
            double sp;
            double sm;
            double sml10;
            double[] smoothedPhase = new double[nt];
            double[] smoothedLogAbs = new double[nt];

            // Leading edge: output i uses taps nh − i..2nh on samples 0..nh + i; e.g. nh 2, i 0
            // uses taps 2..4 on samples 0..2.
            for (int i = 0; i < nh; i++)
            {
                sp = 0;
                sm = 0;
                sml10 = 0;

                for (int j = 0; j < (nh + i + 1); j++)
                {
                    sp = sp + w[nh - i + j];
                    sm = sm + w[nh - i + j] * phix[j];
                    sml10 = sml10 + w[nh - i + j] * logabsx[j];
                }

                smoothedPhase[i] = sm / sp;
                smoothedLogAbs[i] = sml10 / sp;
            }

            sp = 0;
            for (int j = 0; j < w.Length; j++)
            { sp = sp + w[j]; }

            // Interior: the full window centred on sample i, divided by the sum of all taps.
            for (int i = nh; i < (nt - nh); i++)
            {
                sm = 0;
                sml10 = 0;

                for (int j = 0; j < nn; j++)
                {
                    sm = sm + w[j] * phix[i - nh + j];
                    sml10 = sml10 + w[j] * logabsx[i - nh + j];
                }

                smoothedPhase[i] = sm / sp;
                smoothedLogAbs[i] = sml10 / sp;
            }

            // Trailing edge: output i uses the first nh + nt − i taps on samples i − nh..nt − 1;
            // e.g. nt 10, nh 2, i 9 uses taps 0..2 on samples 7..9.
            for (int i = (nt - nh); i < nt; i++)
            {
                sp = 0;
                sm = 0;
                sml10 = 0;

                for (int j = 0; j < (nh + nt - i); j++)
                {
                    sp = sp + w[j];
                    sm = sm + w[j] * phix[i - nh + j];
                    sml10 = sml10 + w[j] * logabsx[i - nh + j];
                }

                smoothedPhase[i] = sm / sp;
                smoothedLogAbs[i] = sml10 / sp;
            }

            Complex[] polarHam = new Complex[nt];

            // Back to rectangular form: magnitude 10 to the smoothed log value, at the smoothed
            // angle.
            for (int i = 0; i < nt; i++)
            {
                double re = Math.Pow(10, smoothedLogAbs[i]) * Math.Cos(smoothedPhase[i]);
                double im = Math.Pow(10, smoothedLogAbs[i]) * Math.Sin(smoothedPhase[i]);

                polarHam[i] = new Complex( re, im);

            }



            return polarHam;
        }

        /// <summary>
        /// Smooths real and imaginary parts separately with the same Hamming window and edge
        /// handling as MyHammingPolar, through CalcOutput.
        /// </summary>
        private Complex[] MyHamming(Complex[] x, int nh)
        {
            int nn = (2 * nh + 1);
            int nnh = x.Length;

            double[] w = new double[nn];
            double[] wHalf = new double[nh+1];
            double[] re = new double[nnh];
            double[] im = new double[nnh];

            for (int i = 0; i < nn; i++)
            {
                w[i] = 0.54 - 0.46 * Math.Cos(2 * Math.PI / (nn - 1) * i);
            }
            // wHalf[i] is the sum of taps 0..nh + i, the total of a window cut to nh + i + 1 taps,
            // and wHalf[nh] is the full sum; by the window's symmetry it also normalises the
            // leading edge, where taps nh − i..2nh are used.
            double dLHalf = 0;
            for (int i = 0; i < nh; i++)
            {
                dLHalf = dLHalf + w[i];
            }
            for (int i = 0; i < (nh+1); i++)
            {
                dLHalf = dLHalf + w[nh + i];
                wHalf[i] = dLHalf;
            }

            for (int i = 0; i < nnh; i++)
            {
                re[i] = x[i].Real;
                im[i] = x[i].Imaginary;
            }

            double[] yFilterRe = CalcOutput(nh, nn, nnh, re, w, wHalf);
            double[] yFilterIm = CalcOutput(nh, nn, nnh, im, w, wHalf);

            Complex[] hammingData = new Complex[nnh];
            for (int i = 0; i < nnh; i++)
                hammingData[i] = new Complex(yFilterRe[i], yFilterIm[i]);

            return hammingData;
        }

        /// <summary>
        /// Applies window w, whose length is passed as nnh, to x of length nnx and divides each
        /// output by the sum of the taps actually used: wNorm[i] on the leading edge, wNorm[nh]
        /// inside, wNorm[nnx − i − 1] on the trailing edge. Example nh 2, nnx 10: output 9 uses
        /// taps 0..2 on x[7..9] and divides by wNorm[0].
        /// </summary>
        private double[] CalcOutput(int nh, int nnh, int nnx, double[] x, double[] w, double[] wNorm)
        {
            double[] yOut = new double[nnx];

            for (int i = 0; i < nh; i++)
            {
                double sum = 0;
                for (int j = 0; j <= (i + nh); j++)
                {
                    sum = sum + w[nh - i + j] * x[j];
                }
                yOut[i] = sum / wNorm[i];
            }

            for (int i = nh; i < nnx - nh; i++)
            {
                double sum = 0;
                for (int j = 0; j < nnh; j++)
                {
                    sum = sum + w[j] * x[j + i - nh];
                }
                yOut[i] = sum / wNorm[nh];
            }

            for (int i = nnx - nh; i < nnx; i++)
            {
                double sum = 0;
                for (int j = 0; j < (nh + nnx - i); j++)
                {
                    sum = sum + w[j] * x[j + i - nh];
                }
                yOut[i] = sum / wNorm[nnx - i - 1];
            }

            return yOut;
        }

        /// <summary>
        /// Sliding median of real and imaginary parts taken separately, nm samples on each side,
        /// with the window cut at the ends. Example nm 2: output 0 uses samples 0..2, output 5 uses
        /// 3..7 and the last output the final three; nm 0 returns the input values.
        /// </summary>
        private Complex[] MyMedian(Complex[] x, int nm)
        {
            
            int nnx = x.Length;
            int i;
            
            Complex[] medianV = new Complex[nnx];

            double[] re = new double[nnx];
            double[] im = new double[nnx];

            for (i = 0; i < nnx; i++)
            {
                re[i] = x[i].Real;
                im[i] = x[i].Imaginary;
            }

            for (i = 0; i < nm; i++)
            {
                medianV[i] = new Complex(Median(re, 0, i + nm), Median(im, 0, i + nm));
            }
            for (i = nm; i < (nnx - nm); i++)
            {
                medianV[i] = new Complex(Median(re, i - nm, i + nm), Median(im, i - nm, i + nm));
            }

            for (i = (nnx - nm); i < nnx; i++)
            {
                medianV[i] = new Complex(Median(re, i - nm, nnx - 1), Median(im, i - nm, nnx - 1));
            }

            return medianV;

        }

        /// <summary>
        /// Median of x[startIdx..endIdx] inclusive, taken from a sorted copy so x is not reordered;
        /// an even count averages the two middle values, e.g. 3, 1, 2, 5 gives 2.5.
        /// </summary>
        private double Median(double[] x, int startIdx, int endIdx)
        {
            int len = endIdx - startIdx + 1;
            double[] sampleData = new double[len];

            Array.Copy(x, startIdx, sampleData, 0, len);

            Array.Sort(sampleData);

            Double result = 0;
            if (len % 2 == 0)
                result = (sampleData[len / 2 - 1] + sampleData[len / 2]) / 2.0;
            else
                result = sampleData[len / 2];


            return result;
        }

        /// <summary>
        /// Nelder-Mead simplex minimisation of OptimizeChi over long length, short length and chi,
        /// with reflection 1, expansion 2, contraction 0.5 and shrink 0.5. It stops when every
        /// vertex value is within functol of the best and every vertex within xtol of it in each
        /// coordinate, or once 600 evaluations or iterations are reached. The evaluation calls pass
        /// three coordinates, matching numberOfVariables 3 as called here.
        /// </summary>
        private void FMinSearch(string funFcn, double[] tubeLengths, double chi_start, int numberOfVariables, out double[] x, out double fVal, out double exitFlag, out OutputValue outValue)
        {
            int maxFunEvals = 600; // Number of function evaluations
            var maxIter = 600;     // Number of iterations

            double rho = 1.0; // reflection
            double chi = 2.0; // expansion
            double psi = 0.5; // contraction
            double sigma = 0.5; // shrinkage

            x = new double[numberOfVariables];

            outValue.Algorithm = "";
            outValue.FunctionCount = 0;
            outValue.Iterations = 0;
            outValue.Message = "";

            fVal = 0;
            exitFlag = 0;
            int funEvals = 0;
            int k = 0;
            string howCalced = "";

            double[] onesN = new double[numberOfVariables];
            double[] twoToN = new double[numberOfVariables];
            double[] vectN = new double[numberOfVariables];

            // onesN is all zeros and twoToN holds 1..n, so in the loops below v[onesN[j]] is the
            // best vertex and v[twoToN[j]] the others.
            for (int i = 0; i < numberOfVariables; i++)
            {
                onesN[i] = 0;
                twoToN[i] = i + 1;
                vectN[i] = i;
            }

            double[] X0 = new double[numberOfVariables];

            X0[0] = tubeLengths[0];
            X0[1] = tubeLengths[1];
            X0[2] = chi_start;

            double[,] v;
            double[,] v1;

            v = new double[numberOfVariables + 1, numberOfVariables];
            v1 = new double[numberOfVariables + 1, numberOfVariables];

            double[] f = new double[numberOfVariables + 1];
            double[] fUnsorted = new double[numberOfVariables + 1];

            // tolX and tolFun only size the initial simplex; the convergence test uses functol and
            // xtol.
            double tolX = 0.05;
            double tolFun = 0.00025;

            v[0, 0] = tubeLengths[0];
            v[0, 1] = tubeLengths[1];
            v[0, 2] = chi_start;
            f[0] = OptimizeChi(tubeLengths[0], tubeLengths[1], chi_start);
            
            double[] usual_delt = new double[numberOfVariables];

            // Initial simplex: the start point plus one vertex per variable with that coordinate
            // raised by 5% (tolX), or set to tolFun when it is zero; e.g. a start length of 10
            // gives 10.5.
            for (int i = 0; i < numberOfVariables; i++)
            {
                for (int j = 0; j < numberOfVariables; j++)
                {
                    usual_delt[j] = X0[j];
                }

                if (usual_delt[i] != 0)
                    usual_delt[i] = (1 + tolX) * usual_delt[i];
                else
                    usual_delt[i] = tolFun;

                for (int j = 0; j < numberOfVariables; j++)
                {
                    v[i + 1, j] = usual_delt[j];
                }

                f[i + 1] = OptimizeChi(usual_delt[0], usual_delt[1], usual_delt[2]);

            }

            // Sorts values ascending and reorders vertices by looking each value up in the
            // unsorted copy; Array.IndexOf returns the first match, so two equal values both take
            // the first matching vertex's coordinates.
            for (int i = 0; i < numberOfVariables + 1; i++)
            {
                for (int j = 0; j < numberOfVariables; j++)
                {
                    v1[i, j] = v[i, j];
                }
            }

            f.CopyTo(fUnsorted, 0);
            Array.Sort(f);

            for (int i = 0; i < numberOfVariables + 1; i++)
            {
                var idx = Array.IndexOf(fUnsorted, f[i]);

                for (int j = 0; j < numberOfVariables; j++)
                {
                    v[i, j] = v1[idx, j];
                }
            }

            k++; // The initial simplex counts as the first iteration
            funEvals = numberOfVariables + 1;
            exitFlag = 1; // Entering iteration, so set to 1
            double maxv = 0;
            double maxfv = 0;
            double mmax = 0;
            double functol = 0.0001;
            double xtol = 0.0001;

            double[] xbar = new double[numberOfVariables];
            double[] xr = new double[numberOfVariables];
            double[] xe = new double[numberOfVariables];
            double[] xc = new double[numberOfVariables];
            double[] xcc = new double[numberOfVariables];
            double[] vsn = new double[numberOfVariables];
            // Main loop
            for (; funEvals < maxFunEvals && k < maxIter; k++)
            {
                maxv = 0;
                maxfv = 0;
                mmax = 0;

                // First check for convergence
                for (int i = 0; i < numberOfVariables; i++)
                {
                    // maxv is the largest coordinate of the best vertex, floored at 0; it scales
                    // the coordinate tolerance through MachineEps.
                    if (v[0, i] > maxv)
                        maxv = v[0, i];
                }

                // maxfv is the largest value gap between the best vertex and any other, and mmax
                // the largest coordinate distance of any vertex from the best.
                for (int i = 0; i < numberOfVariables; i++)
                {
                    if (Math.Abs(f[0] - f[(int)twoToN[i]]) > maxfv)
                        maxfv = Math.Abs(f[0] - f[(int)twoToN[i]]);
                    for (int j = 0; j < numberOfVariables; j++)
                    {
                        if (Math.Abs(v[(int)twoToN[j], i] - v[(int)onesN[j], i]) > mmax)
                            mmax = Math.Abs(v[(int)twoToN[j], i] - v[(int)onesN[j], i]);
                    }
                }

                // Converged when both spreads are within 1e-4 or ten times the double spacing at
                // the best value or the largest coordinate, whichever is larger.
                if (maxfv <= Math.Max(functol, 10 * MachineEps(f[0])) && mmax <= Math.Max(xtol, 10 * MachineEps(maxv)))
                    break;       // Successful termination
              
                
                // xbar is the centroid of all vertices except the worst (last), and xr mirrors the
                // worst through it; e.g. xbar (10, 20, 1) and worst (12, 22, 1.2) give xr (8, 18,
                // 0.8).
                for (int i = 0; i < numberOfVariables; i++)
                {
                    double sum = 0;

                    for (int j = 0; j < vectN.Length; j++)
                    {
                        sum = sum + v[j, i];
                    }

                    xbar[i] = sum / numberOfVariables;
                    xr[i] = (1 + rho) * xbar[i] - rho * v[numberOfVariables, i];

                }

                // Reflection, and either expansion or contraction
                double frtm = OptimizeChi(xr[0], xr[1], xr[2]);

                funEvals = funEvals + 1;

                if (frtm < f[0]) // then compute the expansion point and evaluate it. keep the better of the the reflected an expended points.
                {
                    // Expansion goes twice as far, 3·xbar − 2·worst, e.g. (6, 16, 0.6) in the
                    // example above.
                    for (int i = 0; i < numberOfVariables; i++)
                        xe[i] = (1 + rho * chi) * xbar[i] - rho * chi * v[numberOfVariables, i];

                    double fetm = OptimizeChi(xe[0], xe[1], xe[2]);
                    funEvals = funEvals + 1;

                    if (fetm < frtm)
                    {
                        for (int i = 0; i < numberOfVariables; i++)
                            v[numberOfVariables, i] = xe[i];

                        f[numberOfVariables] = fetm;
                        howCalced = "expand";
                    }
                    else
                    {
                        for (int i = 0; i < numberOfVariables; i++)
                            v[numberOfVariables, i] = xr[i];

                        f[numberOfVariables] = frtm;
                        howCalced = "reflect";
                    }

                }
                else // fv(1) <= fr
                {
                    if (frtm < f[numberOfVariables - 1]) // compare the reflected with the second worst
                    {
                        for (int i = 0; i < numberOfVariables; i++)
                        v[numberOfVariables, i] = xr[i];
                        
                        f[numberOfVariables] = frtm;

                        howCalced = "reflect";
                    }
                    else // the reflected point is not better than the vertex numberOfVariable.
                    {
                        // perform a contraction
                        if (frtm < f[numberOfVariables])
                        {
                            // Outside contraction, 1.5·xbar − 0.5·worst, halfway between centroid
                            // and reflected point; kept if it is no worse than the reflected
                            // point.
                            for (int i = 0; i < numberOfVariables; i++)
                                xc[i] = (1 + psi * rho) * xbar[i] - psi * rho * v[numberOfVariables, i];

                            double fctm = OptimizeChi(xc[0], xc[1], xc[2]);
                            funEvals = funEvals + 1;
                            if (fctm <= frtm)
                            {
                                for (int i = 0; i < numberOfVariables; i++)
                                    v[numberOfVariables, i] = xc[i];

                               f[numberOfVariables] = fctm;
                                howCalced = "contract outside";
                            }
                            else
                                howCalced = "shrink";
                        }
                        else
                        {
                            // Inside contraction, halfway between centroid and worst vertex; kept
                            // only if strictly better than the worst.
                            for (int i = 0; i < numberOfVariables; i++)
                                xcc[i] = (1 - psi) * xbar[i] + psi * v[numberOfVariables, i];

                            double fccm = OptimizeChi(xcc[0], xcc[1], xcc[2]);
                            funEvals = funEvals + 1;

                            if (fccm < f[numberOfVariables])
                            {
                                for (int i = 0; i < numberOfVariables; i++)
                                    v[numberOfVariables, i] = xcc[i];
                                
                                f[numberOfVariables] = fccm;

                                howCalced = "contract inside";
                            }
                            else
                                howCalced = "shrink";
                        }
                        // Shrink: every vertex except the best moves halfway toward it and is
                        // evaluated again, costing n evaluations.
                        if (howCalced == "shrink")
                        {
                            for (int j = 0; j < numberOfVariables; j++)
                            {
                                for (int i = 0; i < numberOfVariables; i++)
                                    v[(int)twoToN[j], i] = v[0, i] + sigma * (v[(int)twoToN[j], i] - v[0, i]);

                                f[(int)twoToN[j]] = OptimizeChi(v[(int)twoToN[j], 0], v[(int)twoToN[j], 1], v[(int)twoToN[j], 2]);
                                funEvals = funEvals + 1;
                            }
                        }
                    }
                }

                // Sorting again after each step puts the best vertex at index 0 and the worst at
                // index n for the next iteration.
                for (int i = 0; i < numberOfVariables + 1; i++)
                {
                    for (int j = 0; j < numberOfVariables; j++)
                    {
                        v1[i, j] = v[i, j];
                    }
                }

                f.CopyTo(fUnsorted, 0);
                Array.Sort(f);

                for (int i = 0; i < numberOfVariables + 1; i++)
                {
                    var idx = Array.IndexOf(fUnsorted, f[i]);

                    for (int j = 0; j < numberOfVariables; j++)
                    {
                        v[i, j] = v1[idx, j];
                    }
                }
                
            }

            // The result is the best vertex after the final sort, with the counters reporting
            // evaluations and iterations used.
            x[0] = v[0, 0];
            x[1] = v[0, 1];
            x[2] = v[0, 2];
            fVal = f[0];

            outValue.Algorithm = "Nelder-Mead simplex direct method";
            outValue.FunctionCount = funEvals;
            outValue.Iterations = k;
            outValue.Message = "Done";
            exitFlag = 1;
        }


        /// <summary>
        /// Returns the smallest power of two eps for which val + eps/2 rounds back to val, about
        /// one unit in the last place of val: 1 gives 2^-52 ≈ 2.2e-16, 0 gives the smallest
        /// positive subnormal, and NaN returns 1.
        /// </summary>
        private double MachineEps(double val)
        {

            double machEps = 1.0;
            if (double.IsNaN(val))
                return machEps;

            do
            {
                machEps = machEps / 2;
            } while ((double)(val + machEps / 2) != val);

            return machEps;
        }

        /// <summary>
        /// Objective for FMinSearch. With the trial chi it rebuilds the tube model, forms each
        /// tube's round-trip factor for its trial length, computes both reflection estimates and
        /// blends them with w2 into one r0. The error compares, over the band, the factor this
        /// blended r0 implies for each tube with the model's factor. Returns -1 when swCalib is 0.
        /// </summary>
        private double OptimizeChi(double len1, double len2, double myChi)
        {
            int npo = ptot1_f.Length;
            double err = -1;

            IdealTubeInit(myFreqsC, diamTest, nnC, nd2C, myChi, 0, out Complex[] gammaTube, out Complex[] zcTube);

            Complex[] gammaIdeal1 = IdealTubeRefl(gammaTube, len1, nnC, nd2C);
            Complex[] r0_1 = ProcessCalcTube(ptot1_f, q0_f, gammaIdeal1);

            Complex[] gammaIdeal2 = IdealTubeRefl(gammaTube, len2, nnC, nd2C);

            Complex[] r0_2 = ProcessCalcTube(ptot2_f, q0_f, gammaIdeal2);

            Complex[] r0Mix = AvgR0e(w2, r0_1, r0_2, swWeights);

            if (swCalib != 0)
            {
                int nnmask = ixlo.Length;

                double[] x1real = new double[4 * nnmask];

                for (int i = 0; i < nnmask; i++)
                {
                    x1real[i] = gammaIdeal1[ixlo[i]].Real;
                    x1real[i + nnmask] = gammaIdeal1[ixlo[i]].Imaginary;
                    x1real[i + 2 * nnmask] = gammaIdeal2[ixlo[i]].Real;
                    x1real[i + 3 * nnmask] = gammaIdeal2[ixlo[i]].Imaginary;
                }

                Complex[] r10_exp = new Complex[npo];
                Complex[] r20_exp = new Complex[npo];
                for (int i = 0; i < npo; i++)
                {
                    // Solving r0 = (P − Q·(1 + G))/(P·G) for G gives (P − Q)/(r0·P + Q); with a
                    // tube's own estimate it returns that tube's G exactly, so the error comes
                    // from one r0 having to serve both tubes.
                    r10_exp[i] = (ptot1_f[i] - q0_f[i]) / (r0Mix[i] * ptot1_f[i] + q0_f[i]);
                    r20_exp[i] = (ptot2_f[i] - q0_f[i]) / (r0Mix[i] * ptot2_f[i] + q0_f[i]);
                }

                double[] x2real = new double[4 * nnmask];

                for (int i = 0; i < nnmask; i++)
                {
                    x2real[i] = r10_exp[ixlo[i]].Real;
                    x2real[i + nnmask] = r10_exp[ixlo[i]].Imaginary;
                    x2real[i + 2 * nnmask] = r20_exp[ixlo[i]].Real;
                    x2real[i + 3 * nnmask] = r20_exp[ixlo[i]].Imaginary;

                }

                err = 0;

                // Squared differences of real and imaginary parts for both tubes over the band, 4
                // terms per band bin.
                for (int i = 0; i < 4 * nnmask; i++)
                {
                    err = err + Math.Pow(x2real[i] - x1real[i], 2);
                }
            }
           
            return err;
        }
        
        private Complex[]  AvgR0e(double[] weight2, Complex[] r0_1, Complex[] r0_2, double sWeight)
        {
            // Weighted average of the two reflection coefficients; magnitudes above r0Max are scaled down to r0Max.

            int n = weight2.Length;

            double r0Max = 1.05;

            Complex[] r0mix = new Complex[n];
            double r0mag;

            // When sWeight is 0 no blend is made and r0mix stays all zeros, which the cap leaves
            // unchanged; example of the cap: magnitude 2.1 is scaled by 1.05/2.1 = 0.5.
            if (sWeight != 0)
            {
                for (int i = 0; i < n; i++)
                {
                    r0mix[i] = (1 - weight2[i]) * r0_1[i] + weight2[i] * r0_2[i];
                }
            }

            for (int i = 0; i < n; i++)
            {
                r0mag = r0mix[i].Magnitude;

                if (r0mag > r0Max)
                {
                    r0mix[i] = r0mix[i] * ((Complex)(r0Max / r0mag));
                }


            }
            return r0mix;

        }

        /// <summary>
        /// Builds the per-bin weight of the short-tube estimate. Both spectra are taken in dB over
        /// the band and shifted so the lowest value of either is 0; weight1 = mult1·P/(Q +
        /// mult1·P), with P the short-tube and Q the incident level, and a bin gets mult3 instead
        /// when (1 + mult2)·P exceeds Q and that is larger. Bins outside the band weigh 1. Example:
        /// Q 20, P 10, mult1 2.2 give 22/42 ≈ 0.52, but 2.3·10 &gt; 20, so the weight is 1.
        /// </summary>
        private double[] CalcWeightings(Complex[] q0_f, Complex[] ptot2_f, int[] ixlo, double mult1, double mult2, double mult3, int nnC)
        {
            int nLen = ixlo.Length;
            double[] ampGrL10q_f = new double[nLen];
            double[] ampGrptot2_f = new double[nLen];

            double botl10 = double.MaxValue;

            for (int i = 0; i < nLen; i++)
            {
                ampGrL10q_f[i] = 20 * Math.Log10(q0_f[ixlo[i]].Magnitude);
                if (ampGrL10q_f[i] < botl10)
                    botl10 = ampGrL10q_f[i];

                ampGrptot2_f[i] = 20 * Math.Log10(ptot2_f[ixlo[i]].Magnitude);

                if (ampGrptot2_f[i] < botl10)
                    botl10 = ampGrptot2_f[i];
            }

            for (int i = 0; i < nLen; i++)
            {
                ampGrL10q_f[i] = ampGrL10q_f[i] - botl10;
                ampGrptot2_f[i] = ampGrptot2_f[i] - botl10;
            }

            double[] weight1 = new double[nLen];

            for (int i = 0; i < nLen; i++)
                weight1[i] = mult1 * ampGrptot2_f[i] / (ampGrL10q_f[i] + mult1 * ampGrptot2_f[i]);

            double sw;

            double[] w = new double[nnC];

            for (int i = 0; i < nnC; i++)
                w[i] = 1;

            for (int i = 0; i < nLen; i++)
            {

                sw = (1 + mult2) * ampGrptot2_f[i] > ampGrL10q_f[i] ? 1 : 0;
                w[ixlo[i]] = Math.Max(mult3 * sw, weight1[i]);

            }


            for (int i = 0; i < nLen; i++)
            {
                int k1 = ixlo[nLen - 1 - i];
                int k2 = nnC + 2 - k1;
                w[k2] = w[k1];
                
            }

            double wmax = double.MinValue;
            double wmin = double.MaxValue;

            for (int i = 0; i < nnC; i++)
            {
                if (w[i] < wmin) wmin = w[i];
                if (w[i] > wmax) wmax = w[i];
            }

            // A weight outside 0..1 throws; the exception reaches MainReflWin, which reports the
            // calibration as failed.
            if (wmax > 1.0 || wmin < 0)
            {
                throw new System.Exception("Error in weights");
            }

            return w;
        }

        /// <summary>
        /// Builds the per-bin correction for the microphone. Splines through the calibration table
        /// (MicrophoneCalibration1 as x, 2 and 3 as the curves) are evaluated at each bin up to
        /// nn/2; the first curve is used as a dB level and the second as a phase in radians, giving
        /// (10/sensitivity)·10^(−level/20)·e^(−i·phase). Example: level 6 and sensitivity 10 give
        /// magnitude 10^(−0.3) ≈ 0.50.
        /// </summary>
        private void ProcessMicCalib(double[] myFreqsC, int nn, int swTimeDomain, double swPlotMic, out Complex[] gain, out double[] impulseResponse, out double nNonZero, out double nGroup, out double nGroupReal)
        {
            System.Globalization.NumberFormatInfo nfiPeriod = new System.Globalization.NumberFormatInfo();
            nfiPeriod.NumberDecimalSeparator = ".";

            double sensitivity = config.MicrophoneSensitivity;
            int calibrationPointCount = config.MicrophoneCalibration1.Length;
            Spline spline = new Spline();

            double[] reData = new double[myFreqsC.Length];
            double[] imData = new double[myFreqsC.Length];
            double[] ts1;
            double[] ts2;

            // nd2L = nn/2 + 1 points, e.g. 1025 for nn 2048; myFreqsC needs at least that many
            // entries.
            int nd2L = nn / 2 + 1;

            gain = new Complex[nn];

            spline.spline_NAK(config.MicrophoneCalibration1, config.MicrophoneCalibration2, out ts1);
            spline.spline_NAK(config.MicrophoneCalibration1, config.MicrophoneCalibration3, out ts2);

            for (int i = 0; i < nd2L; i++)
            {
                double gainp = spline.splint_STARTZERO(config.MicrophoneCalibration1, config.MicrophoneCalibration2, ts1, calibrationPointCount, myFreqsC[i]);
                double gainphase = spline.splint_STARTZERO(config.MicrophoneCalibration1, config.MicrophoneCalibration3, ts2, calibrationPointCount, myFreqsC[i]);
              
                reData[i] = gainp;
                imData[i] = gainphase;

            }

            for (int i = 0; i < nd2L; i++)
            {
                double gainData1Re;
                double gainData1Im;
                gainData1Re = 10 / sensitivity * Math.Pow(10, -reData[i] / 20) * Math.Cos(-imData[i]);
                gainData1Im = 10 / sensitivity * Math.Pow(10, -reData[i] / 20) * Math.Sin(-imData[i]);

                gain[i] = new Complex(gainData1Re, gainData1Im);
                gain[nn - i - 1] = new Complex(gain[i].Real, -gain[i].Imaginary);

            }

            // Zeroing the DC bin makes the correction remove any constant offset; bin nd2L keeps
            // only its real part.
            gain[0] = new Complex(0, 0);
            gain[nd2L] = new Complex(gain[nd2L].Real, 0);
            nNonZero = 0;
            nGroupReal = 0;
            nGroup = 0;


            // With swTimeDomain nonzero the impulse response and its group delay are also
            // computed; otherwise impulseResponse is empty and the counts are 0.
            if (swTimeDomain != 0)
            {
                CalculateMicSensitivityImpulseResponse(nn, ref gain, out swPlotMic, out impulseResponse, out nNonZero, out nGroup, out nGroupReal);
            }
            else
            {
                impulseResponse = new double[0];
            }
        }

        /// <summary>
        /// Inverse-transforms the gain into a time-domain response. After L becomes 23, samples n1
        /// + L through n2 − L are zeroed, and the samples on each side of that gap are multiplied
        /// by entries of w, built from the rising part of a 48-point Hann window. The kept samples
        /// are reordered with the wrapped tail ir1[n2 − L..nn − 1] first and the head ir1[0..n1 + L
        /// − 2] after it, so the response reads in time order; for nn 2048 that is 1199 + 183 =
        /// 1382 samples.
        /// </summary>
        private void CalculateMicSensitivityImpulseResponse(int nn, ref Complex[] gain, out double swPlotMic, out double[] impulseResponse, out double nNonZero, out double nGroup, out double nGroupReal)
        {
            swPlotMic = 0;
            double[] ir = MathNetExtensions.GetFFTInverse(gain);
            int n1 = 161;
            int n2 = 872;
            int L = 24;
            double[] w20 = Hann(2 * L);
            double[] w = new double[2 * L - 2];
            for (int i = 1; i < L - 1; i++)
                w[i - 1] = w20[i];

            L = L - 1;
            double[] ir1 = new double[ir.Length];

            Array.Copy(ir, ir1, ir.Length);

            for (int i = 0; i < L; i++)
            {
                   ir1[n1 + i] = w[L + i] * ir[n1 + i];
                   ir1[n2 - L + 1 + i] = w[i] * ir[n2 - L + 1 + i];
            }

            for (int i = n1 + L; i <= n2 - L; i++)
            {
                ir1[i] = 0;
            }

            nNonZero = n1 + L - 1 + nn - n2 + L;
            int k = 0;
            impulseResponse = new double[(int)nNonZero];
            for (int i = n2 - L; i < nn; i++)
            {
                impulseResponse[k] = ir1[i];
                k++;
            }

            for (int i = 0; i < n1 + L - 1; i++)
            {
                impulseResponse[k] = ir1[i];
                k++;
            }

            //-----------------------
            double[] ir2 = new double[(int)nNonZero];
            for (int i = 0; i < nNonZero; i++)
                ir2[i] = impulseResponse[i] * impulseResponse[i];

            double sum1 = 0;
            double sum2 = 0;
            for (int i = 0; i < nNonZero; i++)
            {
                sum1 = sum1 + ((i + 1) * ir2[i]);
                sum2 = sum2 + ir2[i];
            }
            // Group delay in samples: the energy-weighted mean of the 1-based position plus 0.5;
            // e.g. all energy at position 10 gives 10.5, which Math.Round takes to 10 because it
            // rounds half to even.
            nGroupReal = sum1 / sum2 + 0.5;

            nGroup = Math.Round(nGroupReal);
        }

        /// <summary>
        /// Symmetric Hann window of n points, 0 at both ends; e.g. n 5 gives 0, 0.5, 1, 0.5, 0.
        /// </summary>
        private double[] Hann(int n)
        {
            double[] y = new double[n];

            for (int i = 0; i < n; i++)
            {
                y[i] = 0.5 * (1 - Math.Cos(2 * Math.PI * i/(n-1)));
            }

            return y;

        }

        
        /// <summary>
        /// Finds where the incident pulse and each tube's response start and end, cuts those spans
        /// from the waveforms and transforms them. q0 is the long-tube waveform from the common
        /// start to the end of the incident pulse, whose end is searched only within one round trip
        /// of len1; ptot1 and ptot2 run from the same start to the end of each tube's response. It
        /// also gives each tube's first reflection estimate through ProcessCalcTube.
        /// </summary>
        private void TubeLength(Complex[] gammaTube, int nn, int nd2, double c, double sRate, double len1, double len2,
                                double[] waveformTube1, double[] waveformTube2, double eps, double epstot, double epsEndIncident, double thresholdEndSample, int swThreshold,
                                out int n0i, out int nfi1, out int nfi2, 
                                out double[] q0_t, out Complex[] q0_f, out double[] ptot1_t, out Complex[] ptot1_f, out double[] ptot2_t, out Complex[] ptot2_f, out Complex[] r0_1, out Complex[] r0_2)
        {
            int n0x, nf, n0i1, n0i2;
            Complex[] gammaTubeLen1= IdealTubeRefl(gammaTube, len1, nn, nd2);

            // The incident search uses tube 1 with the len1 round-trip limit and epsEndIncident;
            // the two full-response searches pass -1, scan to the end of the waveform and use
            // epstot.
            ProcessIncident(waveformTube1, len1, c, sRate, eps, epsEndIncident, out n0x, out nf);
            ProcessIncident(waveformTube1, -1, c, sRate, eps, epstot, out n0i1, out nfi1);
            ProcessIncident(waveformTube2, -1, c, sRate, eps, epstot, out n0i2, out nfi2);

            if (swThreshold == 1)
            {
                // With swThreshold 1, tube 1's response must end at or after thresholdEndSample
                // and tube 2's at or before it. Otherwise the exception ends the calibration.
                if ((nfi2 > thresholdEndSample) || (nfi1 < thresholdEndSample))
                {
                    throw new System.Exception("Error in calibration order (TubeLength()");
                }
            }

            // All three spectra start at the earliest of the three start indices, giving them a
            // common time origin; a start of 1, which FindSignificantAmpl also returns when it
            // finds no sign change, becomes 0.
            n0i = n0i1 < n0i2 ? n0i1 : n0i2;
            n0i = n0i < n0x ? n0i : n0x;

            if (n0i == 1) n0i = n0i - 1;

            q0_t = new double[nn];
            ptot1_t = new double[nn];
            ptot2_t = new double[nn];

            // Samples outside each window are zeroed before the transform; the arrays keep length
            // nn, so the waveforms need at least nn samples and every spectrum has nn bins.
            for (int i = 0; i < nn; i++)
            {
                if (i >= n0i && i <= nf)
                {
                    q0_t[i] = waveformTube1[i];
                }
                else
                    q0_t[i] = 0;
            }

            q0_f = MathNetExtensions.GetFFT(q0_t);

            for (int i = 0; i < nn; i++)
            {
                if (i >= n0i && i <= nfi1)
                {
                    ptot1_t[i] = waveformTube1[i];
                }
                else
                    ptot1_t[i] = 0;
            }

            // Start and end of tube 1's total-response window are stored on the output.
            output.startIncident = n0i;
            output.endIncident = nfi1;

            ptot1_f = MathNetExtensions.GetFFT(ptot1_t);

            for (int i = 0; i < nn; i++)
            {
                if (i >= n0i && i <= nfi2)
                {
                    ptot2_t[i] = waveformTube2[i];
                }
                else
                    ptot2_t[i] = 0;
            }

            ptot2_f = MathNetExtensions.GetFFT(ptot2_t);

            
            r0_1 = ProcessCalcTube(ptot1_f, q0_f, gammaTubeLen1);

            Complex[] gammaTubeLen2 = IdealTubeRefl(gammaTube, len2, nn, nd2);

            r0_2 = ProcessCalcTube(ptot2_f, q0_f, gammaTubeLen2);
        }

        /// <summary>
        /// Per-bin reflection estimate r0 = (P − Q·(1 + G))/(P·G), written out in real arithmetic,
        /// where P is the total response, Q the incident spectrum and G the tube's round-trip
        /// factor; a bin where P·G is 0 divides by zero.
        /// </summary>
        private Complex[] ProcessCalcTube(Complex[] ptotf, Complex[] q0_f, Complex[] reflTube)
        {
            Complex[] r0 = new Complex[q0_f.Length];

            for (int i = 0; i < q0_f.Length; i++)
            {
                double num1 = ptotf[i].Real - (q0_f[i].Real * (1 + reflTube[i].Real) - q0_f[i].Imaginary * reflTube[i].Imaginary);
                double num2 = ptotf[i].Imaginary - (q0_f[i].Real * reflTube[i].Imaginary + q0_f[i].Imaginary * (1 + reflTube[i].Real));

                double den1 = ptotf[i].Real * reflTube[i].Real - ptotf[i].Imaginary * reflTube[i].Imaginary;
                double den2 = ptotf[i].Real * reflTube[i].Imaginary + ptotf[i].Imaginary * reflTube[i].Real;

                double re = (num1 * den1 + num2 * den2) / (den1 * den1 + den2 * den2); 
                double im = (num2 * den1 - num1 * den2) / (den1 * den1 + den2 * den2); 

                r0[i] = new Complex(re, im);
            }

            return r0;
        }

        /// <summary>
        /// A positive length becomes its round-trip time in samples, round(2·len1/c·sRate), which
        /// limits how far past the start the end is searched; e.g. len1 30, c 34000, sRate 48000
        /// give 84.7, rounded to 85. A length of 0 or less searches to the end of the waveform.
        /// </summary>
        private void ProcessIncident(double[] waveformTube1, double len1, double c, double sRate, double eps, double epsEndIncident, out int n0i, out int nfi)
        {

            if (len1 > 0)
            {
                double x = Math.Round(2 * len1 / c * sRate);
                FindSignificantAmpl(waveformTube1, 0, eps, x, epsEndIncident, out n0i, out nfi);
            }
            else
            {
                FindSignificantAmpl(waveformTube1, 0, eps, -1, epsEndIncident, out n0i, out nfi);
            }

        }

        /// <summary>
        /// Returns the start and end of the significant part of wave, both moved to a nearby zero
        /// crossing. The start is the first sample before the absolute peak that exceeds eps; the
        /// end is the last sample exceeding epsLast within nTube samples of the start, or up to the
        /// end of wave when nTube is 0 or less.
        /// </summary>
        private void FindSignificantAmpl(double[] wave, int nStart, double eps, double nTube, double epsLast, out int n0, out int nFinal)
        {
            n0 = 0;
            nFinal = 0;
            int maxAbsWave = MaxIndexAbs(wave, 0, wave.Length - 1);
            // With nStart 0 the start search runs up to the sample before the absolute peak; if no
            // sample exceeds eps, n0 stays 0.
            maxAbsWave = maxAbsWave + nStart - 1;
            int crossZeroIndex = 0;

            for (int i = nStart; i <= maxAbsWave; i++)
            {
                if (Math.Abs(wave[i]) > eps)
                {
                    n0 = i;
                    break; // This should give the first index that is above the threshold
                }
            }
            n0 = n0 + nStart;

            int maxDiffSign = 0;

            // Walks back from n0 and keeps the nearest earlier sample of opposite sign, or the
            // nearest zero if there is none; the start becomes that sample or the one after it,
            // whichever has the smaller magnitude. Example: −3, 2, 9 at 7, 8, 9 with n0 9 give
            // crossing 7 and start 8. With no sign change the start becomes 1.
            for (int i = n0; i >= nStart; i--)
            {
                if (Math.Abs(Math.Sign(wave[n0]) - Math.Sign(wave[i])) > maxDiffSign)
                {
                    crossZeroIndex = n0 - i;
                    maxDiffSign = Math.Abs(Math.Sign(wave[n0]) - Math.Sign(wave[i]));
                }
            }

            if (maxDiffSign != 0)
            {
                crossZeroIndex = n0 - crossZeroIndex;
                if (Math.Abs(wave[crossZeroIndex]) < Math.Abs(wave[crossZeroIndex + 1]))
                    n0 = crossZeroIndex;
                else
                    n0 = crossZeroIndex + 1;
            }
            else
            {
                n0 = 1;
            }

            double nEnd;
            // The end search begins nTube − 1 samples after the start, so the start plus nTube has
            // to stay inside wave.
            if (nTube > 0)
                nEnd = n0 + nTube - 1;
            else
                nEnd = wave.Length - 1;

            int nLast = 0;

            // Backward search for the last sample above epsLast, stopping before n0; nLast stays 0
            // if none is found.
            for (int i = (int)nEnd; i > n0; i--)
            {
                if (Math.Abs(wave[i]) > epsLast)
                {
                    nLast = i;
                    break;
                }
            }

            nFinal = nLast;
            maxDiffSign = 0;


            // Forward from nFinal the first opposite-sign sample wins, otherwise the first zero;
            // the end becomes that sample or the one before it, whichever is smaller in magnitude.
            // Example: 4, 1, −2 at 50, 51, 52 give end 51. With no sign change the end is the last
            // sample.
            for (int i = nFinal; i < wave.Length; i++)
            {
                if (Math.Abs(Math.Sign(wave[nFinal]) - Math.Sign(wave[i])) > maxDiffSign)
                {
                    crossZeroIndex = i;
                    maxDiffSign = Math.Abs(Math.Sign(wave[nFinal]) - Math.Sign(wave[i]));
                }


            }

            if (maxDiffSign != 0)
            {
                if (Math.Abs(wave[crossZeroIndex]) < Math.Abs(wave[crossZeroIndex - 1]))
                    nFinal = crossZeroIndex;
                else
                    nFinal = crossZeroIndex - 1;
            }
            else
            {
                nFinal = wave.Length - 1;
            }
        }

        /// <summary>
        /// Round-trip factor of a tube of length len1, exp(−2·len1·γ) for bins 1..nd2 with γ from
        /// IdealTubeInit; bin 0 is 1, bin nd2 keeps only its real part, and the upper half is the
        /// conjugate mirror, e.g. for nn 2048 bin 2000 is the conjugate of bin 48.
        /// </summary>
        private Complex[] IdealTubeRefl(Complex[] gammaTube, double len1, int nn, int nd2)
        {
            Complex[] gammaIdeal = new Complex[nn];
            gammaIdeal[0] = new Complex(1, 0);

            for (int i = 1; i <= nd2; i++)
            {
                double part1 = Math.Exp(-gammaTube[i].Real * 2 * len1) * Math.Cos(-gammaTube[i].Imaginary * 2 * len1);
                double part2 = Math.Exp(-gammaTube[i].Real * 2 * len1) * Math.Sin(-gammaTube[i].Imaginary * 2 * len1);


                gammaIdeal[i] = new Complex(part1, part2);
            }

            gammaIdeal[nd2] = new Complex(gammaIdeal[nd2].Real, 0);


            for (int i = nd2; i < nn; i++)
            {
                gammaIdeal[i] = new Complex(gammaIdeal[nn - i].Real, -gammaIdeal[nn - i].Imaginary);
            }

            return gammaIdeal;
        }

        /// <summary>
        /// Estimates starting lengths for both tubes from the repetition period of each recorded
        /// waveform. The mean of 2π·f/Im γ over the band bins between those nearest 250 and 8000
        /// gives delT; each waveform's autocorrelation lag, searched between a minimum lag and
        /// 2·360·sRate/delT, becomes a length 0.5·delT·lag/sRate. Returns false with zero lengths
        /// on any exception, and also when swTPlot is 10 or more.
        /// </summary>
        private bool CalcCalTubeLengths(int swTest, int swTPlot, out double[] len)
        {
            double tubeDiam = tubeData.TubeDiam;
            int nn = config.BufferSize;
            int nd2 = config.nd2;
            double sRate = config.SampleRate;

            double[] myFreqs = new double[nd2 + 1];

            // Fixed chi for this estimate; the optimizer fits it later.
            double chi = 1.06;

            double[] freqFit;
            double[] len1b = new double[2];
            bool success = false;

            try
            {
                for (int i = 0; i <= nd2; i++)
                {
                    myFreqs[i] = sRate / nn * i;
                }

                config.nd2 = 1024;

                AirParams(config.Temperature, config.Altitude);

                // The model uses nn = 2·nd2 so the mirrored bins fit; AirParams runs first because
                // IdealTubeInit reads airVec.
                IdealTubeInit(myFreqs, tubeDiam, 2 * nd2, nd2, chi, 1, out Complex[] gammaTube, out Complex[] zcTube);

                if (swTPlot < 10)
                {
                    // freqFit holds bin indices config.ixloLow..ixloHi; MainReflWin passes swTPlot
                    // 2, which takes this branch.
                    freqFit = new double[config.ixloHi - config.ixloLow + 1];
                    for (int i = 0; i < freqFit.Length; i++)
                        freqFit[i] = config.ixloLow + i;

                    len1b[0] = tubeData.LongTubeLength;
                    len1b[1] = tubeData.ShortTubeLength;
                }
                else
                {
                    freqFit = new double[config.ixloHiDec - config.ixloLowDec + 1];
                    for (int i = 0; i < freqFit.Length; i++)
                        freqFit[i] = config.ixloLowDec + i;
                }

                double[] freqs = new double[freqFit.Length];
                for (int i = 0; i < freqs.Length; i++)
                    freqs[i] = myFreqs[(int)freqFit[i]];

                int xlow = 0;
                int xhigh = 0;
                double minXlow = 1000;
                double minXhigh = 1000;


                for (int i = 0; i < freqs.Length; i++)
                {

                    // The band bins nearest 250 and 8000 bound the averaging range; if no bin lies
                    // within 1000 of a target, that index stays 0.
                    if (Math.Abs(freqs[i] - 250) < minXlow)
                    {
                        minXlow = Math.Abs(freqs[i] - 250);
                        xlow = i;
                    }
                    if (Math.Abs(freqs[i] - 8000) < minXhigh)
                    {
                        minXhigh = Math.Abs(freqs[i] - 8000);
                        xhigh = i;
                    }
                }

                int[] fIdx = new int[xhigh - xlow + 1];
                for (int i = 0; i < fIdx.Length; i++)
                    fIdx[i] = xlow + i;


                double slopeGamTube = 0;

                // By IdealTubeInit each term 2π·f/Im γ equals c/(1 + alp0) for that bin, so delT
                // is an average propagation speed in the model's units.
                foreach (var x in fIdx)
                {
                    slopeGamTube = slopeGamTube + 2 * Math.PI * (freqs[x] / gammaTube[(int)freqFit[x]].Imaginary);
                }
                double delT = slopeGamTube / fIdx.Length;

                double bigLen = 360;
                double smallLen = 0;
                double swHann = 0;
                // Maximum lag is the round-trip sample count for a length of 360; the minimum lag
                // swHann uses a length of 3, and the long tube's minimum is five times that.
                double len2 = 2 * bigLen * sRate / delT;


                len = new double[2];

                if (swTPlot < 10)
                {
                    smallLen = 3;
                    swHann = 2 * smallLen * sRate / delT;

                    len[0] = 0;
                    len[1] = 0;

                    double pIgrL = PeriodiciDetector(output.waveformTube1, 5 * swHann, len2, swTPlot);
                    double pIglL = PeriodiciDetector(output.waveformTube2, swHann, len2, swTPlot);

                    // Lag back to length, half the round-trip distance; e.g. delT 34000, sRate
                    // 48000 and lag 200 give 0.5·34000·200/48000 ≈ 70.8.
                    len[0] = 0.5 * delT * pIgrL / sRate;
                    len[1] = 0.5 * delT * pIglL / sRate;

                    success = true;
                }
            }
            catch
            {
                success = false;
                len = new double[2];
                len[0] = 0;
                len[1] = 0;

            }

            return success;
        }

        /// <summary>
        /// Estimates the repetition period of pt in samples from the autocorrelation of its
        /// center-clipped version and refines the peak lag by parabolic interpolation.
        /// </summary>
        private  double PeriodiciDetector(double[] pt, double minLag, double maxLag, int swTPlot)
        {
            double pIx = 0;

            CenterClip(pt, out double[] ct, out double nMin, out double nMax);

            double nDox;

            // nDox is the last significant sample, one less when it reaches 2047, which keeps k +
            // i, up to nDox + 1, inside a 2048-sample array.
            nDox = nMax >= 2047 ? nMax - 1 : nMax;

            double nDdox;
            double nddox;

            // Lags 0..nddox − 1 are evaluated, with nddox the smaller of nDox and 1.1·maxLag
            // rounded.
            if (nDox < Math.Round(1.1 * maxLag))
                nDdox = nDox;
            else
                nDdox = Math.Round(1.1 * maxLag);

            nddox = nDdox;



            double[] drx = new double[Convert.ToInt32(nddox)];

            // drx[i] sums ct[k]·ct[k + i] for k from nMin to nDox + 1 − i, skipping zero samples,
            // whose products would be 0 anyway.
            for (int i = 0; i < nddox; i++)
            {
                drx[i] = 0;
                for (int k = (int)nMin; k <= (nDox + 1 - i); k++)
                {
                    if (ct[k] != 0)
                    {
                        if (ct[k + i] != 0)
                            drx[i] = drx[i] + ct[k] * ct[k + i];
                    }
                }
            }

            // mixk is the lag with the largest positive correlation, ignoring lag 0; MaxIndex
            // returns 0 when no lag is positive.
            int mixk = MaxIndex(drx, 1, drx.Length - 1); //index of maximum value in drx


            // A peak below minLag is rejected: the search finds the first 4-sample stretch of ct
            // holding a nonzero value and takes the largest correlation from that lag onward, with
            // pIx the lag before it, or 0 if no stretch is found. Otherwise pIx is the lag before
            // the peak.
            if (mixk < Math.Round(minLag))
            {
                int nlpc = 3;
                int maxDrxSum;
                for (maxDrxSum = 0; maxDrxSum < (nddox - nlpc + 1); maxDrxSum++)
                {
                    if (MaxArrayAbs(ct, maxDrxSum, maxDrxSum + nlpc) != 0)
                    {
                        break;
                    }
                }
                if (maxDrxSum >= (nDdox - nlpc + 1))
                {
                    pIx = 0;
                }
                else
                {
                    pIx = MaxIndex(drx, maxDrxSum, (int)nddox) - maxDrxSum + maxDrxSum - 1;

                }
            }
            else
            { 
                pIx = mixk - 1;
            }


            // This is a 3 point parabolic interpolation
            double a1 = 0.5 * drx[(int)pIx] - drx[(int)(pIx + 1)] + 0.5 * drx[(int)(pIx + 2)];
            double b1 = -0.5 * drx[(int)pIx] + 0.5 * drx[(int)(pIx + 2)];
            // A parabola through drx at pIx, pIx + 1, pIx + 2 shifts the peak pIx + 1 by
            // −b1/(2·a1); e.g. 4, 10, 8 at lags 99, 100, 101 give a1 −4, b1 2 and a result of
            // 100.25.
            pIx = pIx + (-.5 * b1 / a1) + 1;

            return pIx;
        }

        /// <summary>
        /// Center clipping at 1% of the absolute peak: samples beyond ±thr0 move toward zero by
        /// thr0 and the rest become 0; e.g. peak 500 gives thr0 5, so 12 → 7, −3 → 0, −20 → −15.
        /// nMin and nMax are the first and last indices beyond the threshold of either sign; a
        /// polarity that never crosses keeps its indices at 0, which pulls nMin to 0.
        /// </summary>
        private void CenterClip(double[] pt, out double[] ct, out double nMin, out double nMax)
        {
            ct = new double[pt.Length];

            bool[] swPos = new bool[pt.Length];
            bool[] swNeg= new bool[pt.Length];
            bool firstPos = true;
            bool firstNeg = true;


            int i;
            double nXpos = 0; //these are the first indices where the centre-ed signal is outside thr0
            double nFpos = 0; // final indices
            double nXneg = 0;
            double nFneg = 0;
            double mx = 0;

            for (i = 0; i < pt.Length; i++)
            {
                if (Math.Abs(pt[i]) > mx)
                    mx = Math.Abs(pt[i]);
            }

            double thr0 = 0.01 * mx;  // 40 dB below maximum.

            for (i = 0; i < pt.Length; i++)
            {
                if (pt[i] > thr0)
                {
                    swPos[i] = true;
                    nFpos = i;
                    if (firstPos)
                    {
                        nXpos = i;
                        firstPos = false;
                    }
                }
                else
                    swPos[i] = false;


                if (pt[i] < -thr0)
                {
                    swNeg[i] = true;
                    nFneg = i;
                    if (firstNeg)
                    {
                        nXneg = i;
                        firstNeg = false;
                    }
                }
                else
                    swNeg[i] = false;
            }

            for (i = 0; i < pt.Length; i++)// this is the time-domain center-clipping operation.
            {
                if (swPos[i])
                {
                    ct[i] = pt[i] - thr0;
                }
                else if (swNeg[i])
                {
                    ct[i]= pt[i] + thr0;
                }
                else
                    ct[i] = 0;
            }

            nMax = nFpos > nFneg ? nFpos : nFneg;
            nMin = nXpos < nXneg ? nXpos : nXneg;
        }

        /// <summary>
        /// Fills a new airVec from the temperature, taken relative to 26.85, and the altitude:
        /// speed of sound, density (scaled by DensityAltitudeFactor), viscosity, nu and gamma each
        /// vary linearly with that offset; bulk modulus is density·c² and pressure is bulk modulus
        /// divided by gamma, with gamma − 1 stored as gamma1.
        /// </summary>
        private void AirParams(double temperature, double altitude)
        {
            this.airVec = new AirVec();

            double temperatureC = temperature - 26.85;
            double soundSpeed = 34723 * (1 + .00166 * temperatureC);
            double density = 0.0011769 * (1 - 0.00335 * temperatureC); 
            double dFactor = DensityAltitudeFactor(temperature, altitude);
            density = density * dFactor;

            double dynamicViscosity = 0.0001846 * (1 + .0025 * temperatureC);

            double nu = 0.841 * (1 - 0.0002 * temperatureC);
            double gamma = 1.4017 * (1 - 0.00002 * temperatureC);
            
            double gamma1 = gamma - 1;
            double bulkModulus = density * soundSpeed * soundSpeed;
            double soundPres = bulkModulus / gamma;

            airVec.c = soundSpeed;
            airVec.eta = dynamicViscosity;
            airVec.rho = density;
            airVec.nu = nu;
            airVec.gamma1 = gamma1;
            airVec.pressure = soundPres;
            airVec.BulkModulus = bulkModulus;
        }

        /// <summary>
        /// Barometric factor exp(−g0·M·h/(R·T)) with T = temperature + 273.15; altitude 0 gives 1,
        /// and altitude 1000 at temperature 20 gives about 0.890.
        /// </summary>
        private double DensityAltitudeFactor(double temperature, double altitude)
        {
            double R = 8.31432; //N m/(mol K)
            double g0 = 9.80665; // m/s^2
            double M = 0.0289644;//kg/mol
            return Math.Exp(-g0 * M * altitude / (R * (temperature + 273.15)));
        }

        /// <summary>
        /// Builds the per-bin propagation constant γ and characteristic impedance of the tube, with
        /// loss terms that scale as chi/(diameter·√f), so chi sets the losses and is one of the
        /// three values FMinSearch fits. Bins 1..nd2 are computed; bin 0 has γ 0 and impedance
        /// ypng, bin nd2 keeps only real parts, and bin nn − i is the conjugate of bin i.
        /// </summary>
        private void IdealTubeInit(double[] myFreqs, double diamTube, int nn, int nd2, double chi, double zcSw, out Complex[] gammaTube, out Complex[] zcTubes)
        {
            double soundSpeed = airVec.c;
            double density = airVec.rho;
            double eta = airVec.eta;
            double nu = airVec.nu;
            double gamma1 = airVec.gamma1;

            double[] rR1 = new double[nd2 + 1];
            double[] alp0 = new double[nd2 + 1];
            double[] beta0 = new double[nd2 + 1];
            double[] gamm0 = new double[nd2 + 1];
            double[] gamp0 = new double[nd2 + 1];

            // Bin 0 is skipped because rR1 divides by √f.
            for (int k = 1; k <= nd2; k++)
            {
                rR1[k] = chi * Math.Sqrt(2 * eta / (density * Math.PI)) / diamTube / Math.Sqrt(myFreqs[k]);
                alp0[k] = rR1[k] / Math.Sqrt(2) * (1 + gamma1 / nu) + Math.Pow(rR1[k], 3) / Math.Sqrt(2) * (0.875 + gamma1 / nu - 0.5 * gamma1 / nu / nu - 0.125 * gamma1 / Math.Pow(nu, 3) - 0.5 * Math.Pow(gamma1 / nu, 2) + 0.5 * gamma1 * gamma1 / Math.Pow(nu, 3) + 0.5 * Math.Pow(gamma1 / nu, 3));
                beta0[k] = rR1[k] / Math.Sqrt(2) * (1 - gamma1 / nu) - Math.Pow(rR1[k], 3) / Math.Sqrt(2) * (0.875 - gamma1 / nu + 0.5 * gamma1 / nu / nu + 0.125 * gamma1 / Math.Pow(nu, 3) + 1.5 * Math.Pow(gamma1 / nu, 2) - 1.5 * gamma1 * gamma1 / Math.Pow(nu, 3) - 2.5 * Math.Pow(gamma1 / nu, 3));
                gamm0[k] = Math.Pow(rR1[k], 2) * (1 + gamma1 / nu - 0.5 * gamma1 / Math.Pow(nu, 2) - 0.5 * Math.Pow(gamma1 / nu, 2));
                gamp0[k] = Math.Pow(rR1[k], 2) * (1 - gamma1 / nu + 0.5 * gamma1 / Math.Pow(nu, 2) + 1.5 * Math.Pow(gamma1 / nu, 2));
            }

            gammaTube = new Complex[nn];
            zcTubes = new Complex[nn];

            double ypng;
            int i;

            // 0.7853981633974483 is π/4, so ypng is ρ·c divided by the cross-sectional area
            // π·d²/4.
            ypng = density * soundSpeed /
                                (0.7853981633974483 * Math.Pow(diamTube, 2));


            for (i = 0; i <= nd2; i++)
            {
                if (i == 0)
                {
                    gammaTube[i] = new Complex(0, 0);
                    zcTubes[i] = new Complex(ypng, 0);
                }
                else if (i < nd2)
                {
                    // γ = (2πf/c)·((alp0 + gamm0) + i·(1 + alp0)): attenuation per unit length in
                    // the real part and phase per unit length in the imaginary part, as
                    // IdealTubeRefl's exp(−2·len·γ) uses them.
                    double realForwardPart = 2 * Math.PI / soundSpeed * (alp0[i] + gamm0[i]) * myFreqs[i];
                    double imForwardPart = 2 * Math.PI / soundSpeed * (1 + alp0[i]) * myFreqs[i];

                    gammaTube[i] = new Complex(realForwardPart, imForwardPart);

                    realForwardPart = 2 * Math.PI / soundSpeed * (alp0[i] + gamm0[i]) * myFreqs[i];
                    imForwardPart = -2 * Math.PI / soundSpeed * (1 + alp0[i]) * myFreqs[i];

                    gammaTube[nn - i] = new Complex(realForwardPart, imForwardPart);

                    realForwardPart = ypng * (1 + beta0[i]);
                    imForwardPart = ypng * (beta0[i] + gamp0[i]);

                    zcTubes[i] = new Complex(realForwardPart, imForwardPart);

                    realForwardPart = ypng * (1 + beta0[i]);
                    imForwardPart = -ypng * (beta0[i] + gamp0[i]);

                    zcTubes[nn - i] = new Complex(realForwardPart, imForwardPart);


                }
                else if (i == nd2)
                {
                    gammaTube[i] = new Complex(2 * Math.PI / soundSpeed * (alp0[i] + gamm0[i]) * myFreqs[i], +0);
                    zcTubes[i] = new Complex(ypng * (1 + beta0[i]), +0);
                }

            }
        }

        /// <summary>
        /// Index of the largest value in a[idx1..idx2] with bounds clamped to the array; only
        /// values above 0 count, so it returns 0 when none is positive, even if idx1 is larger.
        /// </summary>
        private int MaxIndex(double[] a, int idx1, int idx2)
        {
            int m = 0;
            if (idx1 < 0) idx1 = 0;
            if (idx2 >= a.Length) idx2 = a.Length - 1;

            double mx = 0;

            for (int i = idx1; i <= idx2; i++)
            {
                if (a[i] > mx)
                {
                    m = i;
                    mx = a[i];

                }
            }
            return m;
        }

        /// <summary>
        /// Same as MaxIndex on absolute values; returns 0 when every value in range is 0.
        /// </summary>
        private int MaxIndexAbs(double[] a, int idx1, int idx2)
        {
            int m = 0;
            if (idx1 < 0) idx1 = 0;
            if (idx2 >= a.Length) idx2 = a.Length - 1;

            double mx = 0;

            for (int i = idx1; i <= idx2; i++)
            {
                if (Math.Abs(a[i]) > mx)
                {
                    m = i;
                    mx = Math.Abs(a[i]);

                }
            }
            return m;
        }

        /// <summary>
        /// Index of the smallest value in the clamped range; returns 0 when the range is empty.
        /// </summary>
        private int MInIndex(double[] a, int idx1, int idx2)
        {
            int m = 0;
            if (idx1 < 0) idx1 = 0;
            if (idx2 >= a.Length) idx2 = a.Length - 1;

            double mn = double.MaxValue;

            for (int i = idx1; i <= idx2; i++)
            {
                if (a[i] < mn)
                {
                    m = i;
                    mn = a[i];

                }
            }
            return m;
        }

        /// <summary>
        /// Largest absolute value in the clamped range, or 0 when the range is empty or all zero.
        /// </summary>
        private double MaxArrayAbs(double[] a, int idx1, int idx2)
        {

            if (idx1 < 0) idx1 = 0;
            if (idx2 >= a.Length) idx2 = a.Length - 1;

            double mx = 0;

            for (int i = idx1; i <= idx2; i++)
            {
                if (Math.Abs(a[i]) > mx)
                {
                    mx = Math.Abs(a[i]);
                }
            }
            return mx;
        }
        
        
        /// <summary>
        /// Stores a copy in output; MainReflWin puts its own 2048-sample array there when it runs,
        /// so this value lasts only until then.
        /// </summary>
        public double[] WaveFormTube1 { set { output.waveformTube1 = new double[value.Length]; Array.Copy(value, output.waveformTube1, value.Length); } }
        
        public double[] WaveFormTube2 { set { output.waveformTube2 = new double[value.Length]; Array.Copy(value, output.waveformTube2, value.Length); } }

        /// <summary>
        /// Stores a copy of data in one of four buffers chosen by tube length and diameter,
        /// replacing any earlier data for that pair; MainReflWin reads these when simulation is
        /// off.
        /// </summary>
        public void AddData(double[] data, bool longTube, bool largeDiameter)
        {
            if (longTube & largeDiameter)
            {
                waveFormLongTubeLarge = new double[data.Length]; 
                Array.Copy(data, waveFormLongTubeLarge, data.Length);
            }
            else if (longTube && !largeDiameter)
            {
                waveFormLongTubeSmall = new double[data.Length];
                Array.Copy(data, waveFormLongTubeSmall, data.Length);
            }
            else if (!longTube & largeDiameter)
            {
                waveFormShortTubeLarge = new double[data.Length];
                Array.Copy(data, waveFormShortTubeLarge, data.Length);
            }
            else
            {
                waveFormShortTubeSmall = new double[data.Length];
                Array.Copy(data, waveFormShortTubeSmall, data.Length);
            }

           
        }

        /// <summary>
        /// Reads and writes config.UseLargeDiam, which MainReflWinCalib uses to choose the log-axis
        /// smoothing widths; config is passed to LoadSettings by reference.
        /// </summary>
        public Boolean LargeDiameterTube { get { return config.UseLargeDiam; } set { config.UseLargeDiam = value; } }

        public int Offset { set { dataOffset = value; } }

        /// <summary>
        /// When on, MainReflWin ignores the AddData buffers and uses the built-in arrays.
        /// </summary>
        public Boolean Simulation { set { simulationMode = value; } }

        private void WriteDebug(Complex[] complex, double scale)
        {
            for (int i = 0; i < complex.Length; i++)
            {
            }


        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes by the caller alter the buffer
        /// MainReflWin reads; a new two-element zero array comes back if nothing was added.
        /// </summary>
        public double[] LongTubeData(bool largeDiameter)
        {
            if (largeDiameter)
                return waveFormLongTubeLarge != null ? waveFormLongTubeLarge : new double[2];
            else
                return waveFormLongTubeSmall != null ? waveFormLongTubeSmall : new double[2];
        }

        /// <summary>
        /// Short-tube counterpart of LongTubeData, with the same sharing and fallback.
        /// </summary>
        public double[] ShortTubeData(bool largeDiameter)
        {
            if (largeDiameter)
                return waveFormShortTubeLarge != null ? waveFormShortTubeLarge : new double[2];
            else
                return waveFormShortTubeSmall != null ? waveFormShortTubeSmall : new double[2];
        }

        
    }
}
