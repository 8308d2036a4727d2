/*
 * Turns a collection of real-ear target curves into one ordered TargetList, choosing which curves
 * to keep by test type and input level. Four input-level bands are visited in turn: exactly 65,
 * then 66 to 80 from highest down, then 45 to 64 from lowest up, then 81 to 100 from highest down.
 * In each band REAR curves come first, SpeechMap curves are added only when that band has no REAR
 * curve, and REIG curves follow. REAG curves for all four bands are appended last, in the same
 * band order. Curves with a level outside 45 to 100, or with any other test type, are left out.
 */
using System.Collections.Generic;
using System.Linq;
using SoltaRia.Data.Himsa.Rem.ProprietaryTargetReaders;
using SoltaRia.DependenciesCloned.CommonTools.CollectionTools;
using MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders;

namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    internal static class TargetPrioritizationReagLow
    {
       
        /// <summary>
        /// Builds a new list on each call and only reads the input. Example: REAR at 55 and 70,
        /// SpeechMap at 60 and 65, and REIG at 65 give SpeechMap 65, REIG 65, REAR 70, REAR 55.
        /// SpeechMap 60 is dropped because REAR 55 is in the same band.
        /// </summary>
        internal static TargetList GetCurves(TargetCurves targetCurves)
        {
            // When the input has no curves, an empty list is returned and the filters below never
            // run.
            if (targetCurves.IsNullOrEmpty())
                return new TargetList();

            var result = new TargetList();

            //Press 65 dB - REAR mandatory
            var press65RearTarget = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel == 65);

            //Press 65 dB - SpM optional
            var press65SpMTarget = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel == 65);

            //Press 65 dB - REIG optional
            var press65REGTarget = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel == 65);

            //press 66-80 dB - REAR optional
            var press566_80RearTarget = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);

            //press 66-80 dB - SpM optional
            var press566_80SpMTarget = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);

            //press 66-80 dB - REIG optional
            var press566_80REGTarget = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);

            //press 45-64 dB - REAR optional
            var press45_64RearTarget = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);

            //press 45-64 dB - SpM optional
            var press45_64SpMTarget = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);

            //press 45-64 dB - REIG optional
            var press45_64REGTarget = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);

            //press 81-100 dB - REAR optional
            var press581_100RearTarget = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);

            //press 81-100 dB - SpM optional
            var press581_100SpMTarget = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);

            //press 81-100 dB - REIG optional
            var press581_100REGTarget = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);

            //Press 65 dB - REAG optional
            var noiseTarget = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel == 65);

            //Press 66-80 dB - REAG optional
            var noise566_80Target = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);

            //Press 45-64 dB - REAG optional
            var noise45_64Target = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);

            //Press 81-100 dB - REAG optional
            var noise581_100Target = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);


            result.AddRange(press65RearTarget);

            // SpeechMap stands in for REAR only when this band has no REAR curve. Any REAR curve
            // here suppresses every SpeechMap curve of the same band.
            if(IsNoRearFound(press65RearTarget))
            {
                result.AddRange(press65SpMTarget);
            }

            result.AddRange(press65REGTarget);
            // Bands above 65 are ordered from the highest level down, so 80 comes before 70.
            result.AddRange(press566_80RearTarget);

            if (IsNoRearFound(press566_80RearTarget))
            {
                result.AddRange(press566_80SpMTarget);
            }

            result.AddRange(press566_80REGTarget);
            // The 45 to 64 band is ordered upward, so 45 comes before 60.
            result.AddRange(press45_64RearTarget);

            if (IsNoRearFound(press45_64RearTarget))
            {
                result.AddRange(press45_64SpMTarget);
            }

            result.AddRange(press45_64REGTarget);
            result.AddRange(press581_100RearTarget);

            if (IsNoRearFound(press581_100RearTarget))
            {
                result.AddRange(press581_100SpMTarget);
            }

            result.AddRange(press581_100REGTarget);
            // REAG curves are never dropped. They come after all REAR, SpeechMap and REIG curves
            // and are grouped by band rather than interleaved with them.
            result.AddRange(noiseTarget);
            result.AddRange(noise566_80Target);
            result.AddRange(noise45_64Target);
            result.AddRange(noise581_100Target);



            return result;
        }

        /// <summary>
        /// The filter queries are deferred LINQ queries. Any therefore runs the query over
        /// targetCurves once here, and AddRange runs it again.
        /// </summary>
        private static bool IsNoRearFound(IEnumerable<Target> list)
        {
            return !list.Any();
        }
    }
}
