using System;
using System.Xml;
using SoltaRia.Converters;
using SoltaRia.Data.Himsa;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters
{
    /// <summary>
    /// Saves one ear's results (both ears' for an ear other than Left or Right) with no standard record
    /// (format 0): the results travel only in the private data. Used for the modules the suite does not
    /// run itself (AUD, HIT, REM, VO).
    /// </summary>
    internal class PrivateDataStrategy : IActionFormatStrategy
    {
        private readonly DataType left;
        private readonly DataType right;
        private readonly FormatExtModuleIdTypes formatExt;

        public PrivateDataStrategy(DataType left, DataType right, FormatExtModuleIdTypes formatExt)
        {
            this.left = left;
            this.right = right;
            this.formatExt = formatExt;
            Logger.Log?.Info($"PrivateDataStrategy created for {formatExt}.");
        }

        /// <summary>
        /// Null when the document holds no measured result for the ear.
        /// </summary>
        public ActionDTO Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId)
        {
            if (EarDocuments.ForEar(ralviNor, earSideId) == null)
            {
                return null;
            }

            string description = earSideId == EarSideId.Left ? $"{formatExt} data left ear" : earSideId == EarSideId.Right ? $"{formatExt} data right ear" : $"{formatExt} data";
            return StandardActionFactory.Create(earSideId == EarSideId.Left ? left : right, 0, formatExt, null, ralviNor, groupId, description);
        }
    }
}
