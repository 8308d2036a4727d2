/*
 * Turns one ear's part of a session document into an impedance action with the binary format 100
 * record as public data; the factory chooses this strategy when Noah's version times 100 is below
 * 430, and the session converter's Export calls Save once per ear.
 */
using System;
using System.IO;
using System.Xml;
using SoltaRia.Converters;
using SoltaRia.Data.Himsa;
using SoltaRia.Data.Himsa.Imp.Format100;
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters.Imp
{
    /// <summary>
    /// Saves one ear's impedance results with the binary impedance record (format 100) as public data.
    /// </summary>
    internal class ImpFormat100Strategy : IActionFormatStrategy
    {
        public ImpFormat100Strategy()
        {
            Logger.Log?.Info("ImpFormat100Strategy created.");
        }

        /// <summary>
        /// Null when the document holds no measurement for the ear.
        /// </summary>
        public ActionDTO Save(XmlDocument ralviNor, EarSideId earSideId, DateTime groupId)
        {
            // The copy keeps only this ear's results and those naming no ear, so the record is
            // filled from one ear.
            XmlDocument earDocument = EarDocuments.ForEar(ralviNor, earSideId);
            // A null return makes Export leave the ear out.
            if (earDocument == null || !ImpedanceResults.HoldMeasurement(earDocument))
            {
                return null;
            }

            var record = new IMPSession100_0();
            record.LoadFromXML(earDocument);
            using (var stream = new MemoryStream())
            {
                var writer = new BinaryWriter(stream);
                record.WriteToBlob(writer);
                // Flushing first ensures all the record's bytes reach the stream before ToArray.
                writer.Flush();
                // The whole document, both ears included, goes with the record, not the ear copy.
                return StandardActionFactory.Create(
                    earSideId == EarSideId.Left ? DataType.dtc_Impedance_L : DataType.dtc_Impedance_R,
                    100,
                    FormatExtModuleIdTypes.IMP,
                    stream.ToArray(),
                    ralviNor,
                    groupId,
                    earSideId == EarSideId.Left ? "Impedance data left ear" : "Impedance data right ear");
            }
        }
    }
}
