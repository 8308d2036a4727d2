/*
 * Turns audiometric measurements into lookups in two fixed grids. BonningHaus takes the
 * speech-curve scores at 60, 80 and 100 and the shift of the SRT from a normative 50% point. It
 * maps the score sum to a row and the shift to a column of bonningHausTable. Roser picks air
 * thresholds per frequency, uses bone conduction where the air-bone gap exceeds 10, and maps the
 * 1000 Hz level to a column and the 2000 plus 3000 Hz sum to a row of roserTable. Both return
 * double.MinValue when inputs are missing, and some table cells hold that same value.
 */
using System;
using A = SoltaRia.DependenciesCloned.AUDData.Aud;

namespace SoltaRia.DependenciesCloned.AUDData
{
    internal static class BonningHausRoser
    {
        /// <summary>
        /// Twelve rows by twelve columns. The row comes from the capped score sum (row 0 below 20,
        /// row 11 at 250) and the column from the SRT shift (column 0 below 20, column 11 from 70
        /// up). The double.MinValue cells in the lower right, where a high sum meets a large shift,
        /// give the caller the same result as missing data.
        /// </summary>
        private static readonly double[][] bonningHausTable = new[]
        {
            new[]
            {
                100d,
                100d,
                100d,
                100d,
                100d,
                100d,
                100d,
                100d,
                100d,
                100d,
                100d,
                100d
            },
            new[]
            {
                95d,
                95d,
                95d,
                95d,
                95d,
                95d,
                95d,
                95d,
                95d,
                95d,
                95d,
                100d
            },
            new[]
            {
                90d,
                90d,
                90d,
                90d,
                90d,
                90d,
                90d,
                90d,
                90d,
                90d,
                95d,
                100d
            },
            new[]
            {
                80d,
                80d,
                80d,
                80d,
                80d,
                80d,
                80d,
                80d,
                80d,
                90d,
                95d,
                100d
            },
            new[]
            {
                70d,
                70d,
                70d,
                70d,
                70d,
                70d,
                70d,
                70d,
                80d,
                90d,
                95d,
                100d
            },
            new[]
            {
                60d,
                60d,
                60d,
                60d,
                60d,
                60d,
                60d,
                70d,
                80d,
                90d,
                95d,
                double.MinValue

            },
            new[]
            {
                50d,
                50d,
                50d,
                50d,
                50d,
                50d,
                60d,
                70d,
                80d,
                90d,
                double.MinValue,
                double.MinValue,

            },
            new[]
            {
                40d,
                40d,
                40d,
                40d,
                40d,
                50d,
                60d,
                70d,
                80d,
                double.MinValue,
                double.MinValue,
                double.MinValue,

            },
            new[]
            {
                30d,
                30d,
                30d,
                30d,
                40d,
                50d,
                60d,
                70d,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
            },
            new[]
            {
                20d,
                20d,
                20d,
                30d,
                40d,
                50d,
                60d,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,

            },
            new[]
            {
                10d,
                10d,
                20d,
                30d,
                40d,
                50d,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
            },
            new[]
            {
                0d,
                10d,
                20d,
                30d,
                40d,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
            },
        };

        /// <summary>
        /// Eleven rows by eleven columns. The column comes from the 1000 Hz level in bands of about
        /// 10 and the row from the 2000 plus 3000 Hz sum in bands of 20, both clamped to 0..10.
        /// Rows 0 to 4 end in double.MinValue cells, so a low high-frequency sum with a high 1000
        /// Hz level returns the missing-data value.
        /// </summary>
        private static readonly double[][] roserTable = new[]
        {
            new[]
            {
                0d,
                0d,
                0d,
                0d,
                5d,
                15d,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                
            },
            new[]
            {
                0d,
                0d,
                0d,
                5d,
                10d,
                20d,
                30d,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                
            },
            new[]
            {
                0d,
                0d,
                0d,
                10d,
                20d,
                25d,
                35d,
                45d,
                double.MinValue,
                double.MinValue,
                double.MinValue,
                
            },
            new[]
            {
                0d,
                0d,
                10d,
                15d,
                25d,
                35d,
                40d,
                50d,
                60d,
                double.MinValue,
                double.MinValue,
                
            },
            new[]
            {
                0d,
                5d,
                15d,
                25d,
                30d,
                40d,
                50d,
                60d,
                70d,
                80d,
                double.MinValue,
                
            },
            new[]
            {
                5d,
                15d,
                20d,
                30d,
                40d,
                45d,
                55d,
                70d,
                80d,
                90d,
                100d
            },
            new[]
            {
                10d,
                20d,
                30d,
                35d,
                45d,
                55d,
                65d,
                75d,
                90d,
                100d,
                100d
            },
            new[]
            {
                20d,
                25d,
                35d,
                45d,
                50d,
                60d,
                75d,
                85d,
                95d,
                100d,
                100d
            },
            new[]
            {
                25d,
                35d,
                40d,
                50d,
                60d,
                70d,
                80d,
                95d,
                100d,
                100d,
                100d
            },
            new[]
            {
                30d,
                40d,
                50d,
                55d,
                70d,
                80d,
                90d,
                100d,
                100d,
                100d,
                100d
            },
            new[]
            {
                40d,
                45d,
                55d,
                65d,
                75d,
                90d,
                100d,
                100d,
                100d,
                100d,
                100d
            },
        };

        /// <summary>
        /// Only points whose Intensity equals 60, 80 or 100 exactly are used; if the curve holds
        /// several points at one of these levels, the last one in Curve order wins.
        /// </summary>
        public static double BonningHaus(A.SpeechData speechData, double normativeCurveAt50Pct)
        {
            // Positive when the measured SRT lies above the normative 50% point; only shifts of 20
            // and more move the column off 0.
            double shift = speechData.SRT - normativeCurveAt50Pct;
            // -1 marks a level not yet found, and a point with a negative Score is treated the
            // same way by the check below.
            double speech60 = -1;
            double speech80 = -1;
            double speech100 = -1;
            foreach (A.ISpeechPoint speechPoint in speechData.Curve)
            {
                if (speechPoint.Intensity == 60)
                {
                    speech60 = speechPoint.Score;
                }

                if (speechPoint.Intensity == 80)
                {
                    speech80 = speechPoint.Score;
                }


                if (speechPoint.Intensity == 100)
                {
                    speech100 = speechPoint.Score;
                }
            }

            // All three levels are required, so one missing score gives double.MinValue instead of
            // a lookup.
            if (speech60 < 0 || speech80 < 0 || speech100 < 0)
            {
                return double.MinValue;
            }

            // Capped at 250 so the row index is at most int(250/25)+1 = 11, the last row of the
            // table.
            double speechSum = Math.Min(speech60 + speech80 + speech100, 250);

            // Example: shift 32 gives indexA 2.4 and column int(2.4)+1 = 3; shift 20 gives column
            // 1; any shift under 20 makes indexA negative and selects column 0. The cap at 11
            // keeps shifts of 70 and above inside the table.
            double indexA = (shift - 20) / 5.0;
            int colIndex = indexA < 0 ? 0 : Math.Min((int) indexA + 1, 11);

            int rowIndex = 0;


            // Sums from 50 up use 25-wide bands starting at row 3; for example 230 gives
            // int(9.2)+1 = 10. Sums from 35 to 49 map to row 2, 20 to 34 to row 1, and below 20
            // stay at row 0. Row 10 with column 3 from the shift example returns 30.
            if (speechSum >= 50)
            {
                rowIndex = ((int) (speechSum / 25)) + 1;
            }
            else if (speechSum >= 35)
            {
                rowIndex = 2;
            }
            else if (speechSum >= 20)
            {
                rowIndex = 1;
            }

            return bonningHausTable[rowIndex][colIndex];
        }

        /// <summary>
        /// Comparison of Two Methods of Assessing the Abnormality of Speech Recognition Scores.
        /// This method will give a confidence for the null hypothesize that an hearing impairment is conductive
        /// </summary>
        public static double Roser(A.ToneData acToneData, A.ToneData ipToneData, A.ToneData bcToneData)
        {
            // A null ToneData gives null points through ?., and the checks further down decide
            // whether enough data remains.
            A.TonePoint tpAc1000Hz = acToneData?.Curve.GetTonePoint(1000);
            A.TonePoint tpAc2000Hz = acToneData?.Curve.GetTonePoint(2000);
            A.TonePoint tpAc3000Hz = acToneData?.Curve.GetTonePoint(3000);

            A.TonePoint tpIp1000Hz = ipToneData?.Curve.GetTonePoint(1000);
            A.TonePoint tpIp2000Hz = ipToneData?.Curve.GetTonePoint(2000);
            A.TonePoint tpIp3000Hz = ipToneData?.Curve.GetTonePoint(3000);

            // Air thresholds start from AC. Where IP also has a point, the lower intensity wins,
            // with AC kept on a tie, and where only IP has one, IP is used. Example: AC 50 and IP
            // 40 at 1000 Hz give 40.
            A.TonePoint tp1000Hz = tpAc1000Hz;
            A.TonePoint tp2000Hz = tpAc2000Hz;
            A.TonePoint tp3000Hz = tpAc3000Hz;

            if (tpIp1000Hz != null)
            {
                if (tpAc1000Hz == null)
                {
                    tp1000Hz = tpIp1000Hz;
                }
                else
                {
                    tp1000Hz = tpAc1000Hz.Intensity > tpIp1000Hz.Intensity ? tpIp1000Hz : tpAc1000Hz;
                }
            }

            if (tpIp2000Hz != null)
            {
                if (tpAc2000Hz == null)
                {
                    tp2000Hz = tpIp2000Hz;
                }
                else
                {
                    tp2000Hz = tpAc2000Hz.Intensity > tpIp2000Hz.Intensity ? tpIp2000Hz : tpAc2000Hz;
                }
            }

            if (tpIp3000Hz != null)
            {
                if (tpAc3000Hz == null)
                {
                    tp3000Hz = tpIp3000Hz;
                }
                else
                {
                    tp3000Hz = tpAc3000Hz.Intensity > tpIp3000Hz.Intensity ? tpIp3000Hz : tpAc3000Hz;
                }
            }

            A.TonePoint tpBc1000Hz = bcToneData?.Curve.GetTonePoint(1000);
            A.TonePoint tpBc2000Hz = bcToneData?.Curve.GetTonePoint(2000);
            A.TonePoint tpBc3000Hz = bcToneData?.Curve.GetTonePoint(3000);

            // A frequency fails only when neither the chosen air point nor a bone point exists;
            // either one alone is enough to go on.
            if (tp1000Hz == null && tpBc1000Hz == null || tp1000Hz == null && tpBc1000Hz == null)
            {
                return double.MinValue;
            }

            if (tp2000Hz == null && tpBc2000Hz == null || tp2000Hz == null && tpBc2000Hz == null)
            {
                return double.MinValue;
            }

            if (tp3000Hz == null && tpBc3000Hz == null || tp3000Hz == null && tpBc3000Hz == null)
            {
                return double.MinValue;
            }

            bool got1000HzBcOffset = false;
            bool got2000HzBcOffset = false;
            bool got3000HzBcOffset = false;

            // The offset is set when air exceeds bone by more than 10: air 50 and bone 35 give a
            // gap of 15, so the bone value is used; a gap of exactly 10 keeps the air value.
            if (tp1000Hz != null && tpBc1000Hz != null && tp1000Hz.Intensity - tpBc1000Hz.Intensity > 10)
            {
                got1000HzBcOffset = true;
            }

            if (tp2000Hz != null && tpBc2000Hz != null && tp2000Hz.Intensity - tpBc2000Hz.Intensity > 10)
            {
                got2000HzBcOffset = true;
            }

            if (tp3000Hz != null && tpBc3000Hz != null && tp3000Hz.Intensity - tpBc3000Hz.Intensity > 10)
            {
                got3000HzBcOffset = true;
            }

            // With an offset the bone value is taken; otherwise the air value, or the bone value
            // when there is no air point. The checks above ensure at least one of the two exists
            // at each frequency.
            var tp1000HzIntensity = got1000HzBcOffset ? (tpBc1000Hz?.Intensity ?? tp1000Hz.Intensity) : (tp1000Hz?.Intensity ?? tpBc1000Hz.Intensity);
            var tp2000HzIntensity = got2000HzBcOffset ? (tpBc2000Hz?.Intensity ?? tp2000Hz.Intensity) : (tp2000Hz?.Intensity ?? tpBc2000Hz.Intensity);
            var tp3000HzIntensity = got3000HzBcOffset ? (tpBc3000Hz?.Intensity ?? tp3000Hz.Intensity) : (tp3000Hz?.Intensity ?? tpBc3000Hz.Intensity);


            // Rounds intensity/5 to the nearest step and clamps it at 0, then halves and rounds
            // again, giving about one column per 10 of intensity: 35 → 7 → 4, 45 → 9 → 5. The Min
            // caps the column at 10.
            int columnIndex = (int) ((Math.Max((int) ((tp1000HzIntensity / 5.0) + 0.5), 0) / 2.0) + 0.5);
            columnIndex = Math.Min(columnIndex, 10);

            int rowIndex = 0;

            // Adds 2.5 before dividing by 20 and truncating: 2000 Hz 40 and 3000 Hz 50 give
            // 92.5/20 = 4.625, row 4. Sums that would go negative clamp to row 0.
            rowIndex = Math.Max((int) (((tp2000HzIntensity + tp3000HzIntensity + 2.5) / 20.0)), 0);

            if (rowIndex > 10)
            {
                rowIndex = 10;
            }


            // Row 4 and column 4 from the examples above return 30; a row from 0 to 4 with a
            // right-hand column can return double.MinValue.
            return roserTable[rowIndex][columnIndex];
        }
    }
}
