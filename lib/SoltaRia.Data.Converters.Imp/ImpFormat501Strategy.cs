/*
 * Turns one ear's impedance session into an action whose public data is HIMSA's admittance
 * standard (format 501). Save takes the ear's part of the document and checks it with
 * ImpedanceResults for a real measurement. It then converts that part into the standard and
 * serializes it. StandardActionFactory adds the whole document, compressed, as private data. Left
 * maps to the left-ear data type and description, and any other ear side maps to the right-ear
 * ones.
 */
using System;
using System.Xml;
using HIMSA.Admittance.Format501;
using SoltaRia.Converters;
using SoltaRia.Data.Himsa;
using SoltaRia.Data.Himsa.Imp.Format501;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Extensions;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters.Imp
{
    /// <summary>
    /// Saves one ear's impedance results with HIMSA's admittance XML (format 501) as public data.
    /// </summary>
    internal class ImpFormat501Strategy : IActionFormatStrategy
    {
        public ImpFormat501Strategy()
        {
            Logger.Log?.Info("ImpFormat501Strategy created.");
        }

        /// <summary>
        /// Null when the document holds no measurement for the ear.
        /// </summary>
        public ActionDTO Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId)
        {
            XmlDocument earDocument = EarDocuments.ForEar(ralviNor, earSideId);
            // Placeholder tests and lines without points count as no measurement, so an ear that
            // was tested without a result yields no action rather than an empty record.
            if (earDocument == null || !ImpedanceResults.HoldMeasurement(earDocument))
            {
                return null;
            }

            // The standard is built from the ear's document alone; the full document travels only
            // as private data.
            HIMSAAdmittanceStandard standard = AdmittanceStandardConverter.FromRalviNor(earDocument);
            return StandardActionFactory.Create(
                earSideId == EarSideId.Left ? DataType.dtc_Impedance_L : DataType.dtc_Impedance_R,
                501,
                FormatExtModuleIdTypes.IMP,
                standard.ToByteArray(true),
                ralviNor,
                groupId,
                earSideId == EarSideId.Left ? "Impedance data left ear" : "Impedance data right ear");
        }
    }
}
