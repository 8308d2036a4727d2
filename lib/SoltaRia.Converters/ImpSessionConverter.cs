using System;
using System.Collections.Generic;
using System.Xml;
using HIMSA.Admittance.Format501;
using SoltaRia.Data.Converters;
using SoltaRia.Data.Converters.Extensions;
using SoltaRia.Data.Converters.Imp;
using SoltaRia.Data.Himsa;
using SoltaRia.Data.Himsa.Imp.Format501;
using SoltaRia.DependenciesCloned.XmlTools;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Extensions;
using SoltaRia.Helpers;

namespace SoltaRia.Converters
{
    /// <summary>
    /// Converts impedance sessions: one impedance action per ear, with the binary impedance record
    /// (format 100) or HIMSA's admittance XML (format 501) as public data depending on Noah's version.
    /// Actions other programs wrote in format 501 are read back from their public data.
    /// </summary>
    internal class ImpSessionConverter : SessionConverterBase
    {
        public ImpSessionConverter(int noahVersion)
            : base(noahVersion)
        {
        }

        protected override ModuleId ModuleId
        {
            get { return ModuleId.IMP; }
        }

        protected override FormatExtModuleIdTypes FormatExt
        {
            get { return FormatExtModuleIdTypes.IMP; }
        }

        protected override DataType[] DataTypes
        {
            get { return new[] { DataType.dtc_Impedance_L, DataType.dtc_Impedance_R }; }
        }

        protected override IActionFormatStrategy CreateStrategy()
        {
            return ImpActionFormatStrategyFactory.Create(NoahVersion);
        }

        /// <summary>
        /// A session document holding the tympanograms and reflexes of the format 501 actions (one test
        /// per ear, left first); null when none is in format 501.
        /// </summary>
        protected override XmlDocument ReadPublicData(IList<ActionDTO> actions)
        {
            XmlDocument document = null;
            foreach (ActionDTO action in actions.OnlyAsLastModified(DataType.dtc_Impedance_L, DataType.dtc_Impedance_R))
            {
                if (action.DataType.Format != 501 || action.PublicData == null || action.PublicData.Length == 0)
                {
                    continue;
                }

                try
                {
                    var standard = action.PublicData.FromByteArray<HIMSAAdmittanceStandard>();
                    document = document ?? CommonConverterTools.CreateRalviNor2Document(action.ActionGroup, ModuleId, "2", action.NoahModuleId);
                    XmlElement session = XmlHelper.SelectSingleNode(document.DocumentElement, "Session");
                    string earSide = action.IsDataType(DataType.dtc_Impedance_L) ? "Left" : "Right";
                    AdmittanceStandardConverter.AddToRalviNor(standard, session, earSide);
                }
                catch (InvalidOperationException exception)
                {
                    Logger.Error("Impedance format 501 data could not be read", exception);
                }
            }

            return document;
        }
    }
}
