/*
 * Loads format-450 actions into a RalviNor2 document. It reads the private part first and falls
 * back to compressed XML in the public part under key 36128 only when that read reports false. Any
 * exception is logged and an empty document is returned.
 */
using System;
using System.Xml;
using SoltaRia.Dto;
using SoltaRia.Data.Converters.Extensions;
using SoltaRia.Helpers;

namespace SoltaRia.Data.Converters.Aud.LoadStrategies
{
    /// <summary>
    /// Load RalviNor from ActionDTO.
    /// </summary>
    internal class ActionAnEvrovexAC450 : IDataCategoryLoad
    {
        public ActionAnEvrovexAC450()
        {
            Logger.Log.Info(@"ActionAnEvrovexAC450 created.");
        }

        public XmlDocument Load(ActionDTO action, ActionDTO actionB)
        {
            try
            {
                var ralviNorDoc = new XmlDocument();

                // Because of ref, the private-part read may replace the document, and the fallback
                // then writes into whatever instance it left behind.
                if (!ReadDataFormat50xLocation(action, ref ralviNorDoc))
                {
                    ReadDataPriorToFormat50xLocation(action, ralviNorDoc);
                }

                return ralviNorDoc;
            }
            catch (Exception e)
            {
                Logger.Log.Error(@"ActionAnEvrovexAC450 failed in Load().", e);
            }

            return new XmlDocument();
        }

        private static void ReadDataPriorToFormat50xLocation(ActionDTO action, XmlDocument xml)
        {
            // RalviNor2
            string str450 = action.ReadPrivateXmlFromPublicPartCompress(36128);

            // An empty string leaves the document empty instead of making LoadXml throw.
            if (str450 != "")
            {
                xml.LoadXml(str450);
            }
        }

        private static bool ReadDataFormat50xLocation(ActionDTO action, ref XmlDocument xml)
        {
            // RalviNor2
            return action.ReadPrivateXmlFromPrivatePart(ref xml);
        }
    }
}
