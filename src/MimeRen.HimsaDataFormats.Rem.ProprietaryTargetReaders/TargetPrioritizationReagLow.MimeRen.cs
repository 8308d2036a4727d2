/*
 * Orders target curves like TargetPrioritization, with one difference: REAG curves are moved to
 * the end instead of sitting inside each band. First come REAR, SpeechMap (only when the band has
 * no REAR) and REIG for 65, then 66–80 highest first, 45–64 lowest first and 81–100 highest first.
 * After all four bands come REAG at 65, 66–80, 45–64 and 81–100, in the same level orders. Curves
 * outside 45–100 or of other types are dropped.
 */
using System.Linq;
using ZALNERO.Common.CommonTools.CollectionTools;
using MimeRen.HimsaDataFormats.Rem.Format502.Reference;

namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    internal static class TargetPrioritizationReagLow
    {
        /// <summary>
        /// A null or empty input gives an empty list. Example: REAG 65, REIG 65 and REAR 70 give
        /// REIG 65, REAR 70, REAG 65, whereas TargetPrioritization would give REIG 65, REAG 65,
        /// REAR 70.
        /// </summary>
        internal static TargetList GetCurves(TargetCurves targetCurves)
        {
            if (targetCurves.IsNullOrEmpty())
            {
                return new TargetList();
            }

            var returnList = new TargetList();

            var rearAt65 = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel == 65);
            var smAt65 = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel == 65);
            var reigAt65 = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel == 65);


            // Within 66–80 and 81–100 higher levels come first; equal levels keep their input
            // order because the sort is stable.
            var rearAbove65 = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);
            var smAbove65 = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);
            var reigAbove65 = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);

            // Within 45–64 the lowest level comes first, for example 45 before 60.
            var rearBelow65 = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);
            var smBelow65 = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);
            var reigBelow65 = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);

            var rearAbove81 = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);
            var smAbove81 = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);
            var reigAbove81 = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);

            // These REAG queries are only enumerated in the final block, after every REAR,
            // SpeechMap and REIG band has been added.
            var reagAt65 = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel == 65);
            var reagAbove65 = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);
            var reagBelow65 = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);
            var reagAbove81 = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);

            returnList.AddRange(rearAt65);
            // SpeechMap is a per-band fallback. It is added only when that same band yields no
            // REAR curve.
            if (IsNoRearFound(rearAt65))
                returnList.AddRange(smAt65);
            returnList.AddRange(reigAt65);
            returnList.AddRange(rearAbove65);
            if (IsNoRearFound(rearAbove65))
                returnList.AddRange(smAbove65);
            returnList.AddRange(reigAbove65);
            returnList.AddRange(rearBelow65);
            if (IsNoRearFound(rearBelow65))
                returnList.AddRange(smBelow65);
            returnList.AddRange(reigBelow65);
            returnList.AddRange(rearAbove81);
            if (IsNoRearFound(rearAbove81))
                returnList.AddRange(smAbove81);
            returnList.AddRange(reigAbove81);

            // REAG bands follow the same level order as the other types: 65, then 66–80, then
            // 45–64, then 81–100.
            returnList.AddRange(reagAt65);
            returnList.AddRange(reagAbove65);
            returnList.AddRange(reagBelow65);
            returnList.AddRange(reagAbove81);

            return returnList;
        }

        /// <summary>
        /// Returns true when the sequence yields nothing. Calling it runs the deferred query once.
        /// </summary>
        private static bool IsNoRearFound(System.Collections.Generic.IEnumerable<Target> list)
        {
            return !list.Any();
        }
    }
}
