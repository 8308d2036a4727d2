/*
 * Loads format-440 actions. The private XML stored zipped in the public part under key 36128 is
 * run through the legacy AUD converter, and the result is parsed as a RalviNor2 document.
 */
using System;
using System.Xml;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Data.Converters.Extensions;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters.Aud.LoadStrategies
{
    /// <summary>
    /// Class that convert format 440 to RalviNor2.
    /// </summary>
    internal class ActionAnEvrovexAC440 : IDataCategoryLoad
    {
        public ActionAnEvrovexAC440()
        {
            Logger.Log.Info(@"ActionAnEvrovexAC440 created.");
        }

        public XmlDocument Load(ActionDTO action, ActionDTO actionB)
        {
            //Convert [NoahModuleId] 1441807 : RalviNor -> RalviNor2
            var xmlDoc = new XmlDocument();
            // Any failure is logged, including an empty string from the conversion step, which
            // makes LoadXml throw. The method then returns the empty XmlDocument created above,
            // never null.
            try
            {
                string str440 = action.ReadPrivateXmlFromPublicPartZip(36128);
                str440 = this.ConvertIaXMLtoRalviNor2(str440, action.ActionGroup);
                xmlDoc.LoadXml(str440);
            }
            catch (Exception e)
            {
                Logger.Log.Error(@"ActionAnEvrovexAC440 failed in Load()", e);
            }

            return xmlDoc;
        }

        /// <summary>
        /// The input is parsed outside the try, so malformed XML propagates to Load. Only a failure
        /// in the legacy converter is caught here, and that failure, like a null result, becomes an
        /// empty string.
        /// </summary>
        private string ConvertIaXMLtoRalviNor2(string str, System.DateTime createDate)
        {
            XmlDocument xmlDocument = null;
            var sessionDocument = new XmlDocument();
            sessionDocument.LoadXml(str);

            try
            {
                xmlDocument = Zalnero.DataConverter.LegacyDataConverterFactory.GetConverter((int)ModuleId.AUD).Convert(sessionDocument, null, createDate);
            }
            catch (Exception e)
            {
                Logger.Log.Error(@"ActionAnEvrovexAC440 failed in ConvertIaXMLtoRalviNor2()", e);
            }

            if (xmlDocument == null)
            {
                return "";
            }

            return xmlDocument.OuterXml;
        }
    }
}
