using System;
using System.Xml;
using SoltaRia.Converters;
using SoltaRia.Data.Himsa;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters.Abris
{
    /// <summary>
    /// Saves one ear's ABRIS results as an ERA action (format 100). The ERA record is empty
    /// (ERASession100_0 is 0 bytes), so the public data is empty and the results travel in the private
    /// data.
    /// </summary>
    internal class EraFormat100Strategy : IActionFormatStrategy
    {
        public EraFormat100Strategy()
        {
            Logger.Log?.Info("EraFormat100Strategy created.");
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

            return StandardActionFactory.Create(
                earSideId == EarSideId.Left ? DataType.dtc_ERA_L : DataType.dtc_ERA_R,
                100,
                FormatExtModuleIdTypes.ABRIS,
                new byte[(int)ERASessionSizes.ERASession100_0],
                ralviNor,
                groupId,
                earSideId == EarSideId.Left ? "ABRIS data left ear" : "ABRIS data right ear");
        }
    }
}
