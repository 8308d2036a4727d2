/*
 * Builds a new TargetList by input-level band and then by test type. The bands come in a fixed
 * order: exactly 65, then 66–80 highest first, then 45–64 lowest first, then 81–100 highest first.
 * Within each band REAR comes first, then SpeechMap only if that band has no REAR, then REIG, then
 * REAG. Curves with levels outside 45–100, or with any other test type, are left out.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.CommonTools.CollectionTools;
using MimeRen.HimsaDataFormats.Rem.Format502.Reference;

namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    internal static class TargetPrioritization
    {
        /// <summary>
        /// A null or empty input gives an empty list. The queries are deferred and only run when
        /// AddRange or Any enumerates them. Example: SpeechMap 65, REIG 65, REAG 65, REAR 70 and
        /// SpeechMap 70 give SpeechMap 65, REIG 65, REAG 65, REAR 70; SpeechMap 70 is dropped
        /// because REAR 70 is present.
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
            var reagAt65 = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel == 65);

            // Higher levels come first in this band, so 80 precedes 75 precedes 70.
            // OrderByDescending is stable, so equal levels keep their input order.
            var rearAbove65 = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);
            var smAbove65 = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);
            var reigAbove65 = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);
            var reagAbove65 = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 66 && x.InputLevel <= 80).OrderByDescending(y => y.InputLevel);

            // Below 65 the order is ascending, so 45 precedes 50 precedes 64.
            var rearBelow65 = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);
            var smBelow65 = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);
            var reigBelow65 = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);
            var reagBelow65 = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 45 && x.InputLevel <= 64).OrderBy(y => y.InputLevel);

            var rearAbove81 = targetCurves.Where(x => x.TestType == REMTestType.REAR && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);
            var smAbove81 = targetCurves.Where(x => x.TestType == REMTestType.SpeechMap && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);
            var reigAbove81 = targetCurves.Where(x => x.TestType == REMTestType.REIG && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);
            var reagAbove81 = targetCurves.Where(x => x.TestType == REMTestType.REAG && x.InputLevel >= 81 && x.InputLevel <= 100).OrderByDescending(y => y.InputLevel);


            returnList.AddRange(rearAt65);
            // The check is per band. A REAR curve at 70 does not suppress SpeechMap at 65; only
            // REAR at 65 does.
            if (IsNoRearFound(rearAt65))
                returnList.AddRange(smAt65);
            returnList.AddRange(reigAt65);
            returnList.AddRange(reagAt65);
            returnList.AddRange(rearAbove65);
            if (IsNoRearFound(rearAbove65))
                returnList.AddRange(smAbove65);
            returnList.AddRange(reigAbove65);
            returnList.AddRange(reagAbove65);
            returnList.AddRange(rearBelow65);
            if (IsNoRearFound(rearBelow65))
                returnList.AddRange(smBelow65);
            returnList.AddRange(reigBelow65);
            returnList.AddRange(reagBelow65);
            returnList.AddRange(rearAbove81);
            if (IsNoRearFound(rearAbove81))
                returnList.AddRange(smAbove81);
            returnList.AddRange(reigAbove81);
            returnList.AddRange(reagAbove81);

            return returnList;
        }

        /// <summary>
        /// Returns true when the sequence yields nothing. Calling it enumerates the deferred query
        /// once.
        /// </summary>
        private static bool IsNoRearFound(IEnumerable<Target> list)
        {
            return !list.Any();
        }
    }
}
