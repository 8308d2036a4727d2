/*
 * Loads an audiometry action of a module without a dedicated strategy into a RalviNor2 XML
 * document. Load first tries a real conversion. The action is converted to format 200, its public
 * data is read into an audio session, and the session is written into a fresh RalviNor2 document.
 * The AkuWin session variant is used when the shared settings ask for it. If anything throws, the
 * error is logged and an empty RalviNor2 document with the same group and module id is returned in
 * its place.
 */
using System;
using System.Xml;
using SoltaRia.Dto;
using SoltaRia.Enums;
using SoltaRia.Data.Converters.Extensions;

namespace SoltaRia.Data.Converters.Aud.LoadStrategies
{
    internal class Action3rdParty: IDataCategoryLoad
    {
        public Action3rdParty()
        {
            Helpers.Logger.Log.Info(@"Action3rdParty created.");
        }

        public XmlDocument Load(ActionDTO action, ActionDTO actionB)
        {
            // A failed conversion yields null, so an empty RalviNor2 session is built instead. Null
            // comes back only if that also fails. actionB is not read.
            return TryConvert3rdPartyAction(action) ?? TryCreateEmptyActionForFailedConversions(action);
        }

        private XmlDocument TryCreateEmptyActionForFailedConversions(ActionDTO action)
        {
            try
            {
                // A null action still yields a document: the group falls back to DateTime.MinValue
                // and the module id to 1. A null action always reaches this point, because
                // ConvertTo throws on it inside the try below.
                var actionGroup = action?.ActionGroup ?? DateTime.MinValue;
                var noahModuleId = action?.NoahModuleId ?? 1;

                var ralviNorFile = CommonConverterTools.CreateRalviNor2Document(
                    actionGroup,
                    ModuleId.AUD,
                    "2",
                    noahModuleId);

                Helpers.Logger.Log.Info($@"Action3rdParty created empty session (CreateRalviNor2Document) for {actionGroup}");

                return ralviNorFile;
            }
            catch (Exception e)
            {
                Helpers.Logger.Log.Error(@"Action3rdParty failed to create empty default session.", e);
            }

            return null;
        }

        private static XmlDocument TryConvert3rdPartyAction(ActionDTO action)
        {
            try
            {
                // The format-200 copy, not the original action, supplies the group, module id and
                // public data used in the rest of this method.
                var action200 = action.ConvertTo(200);
                var ralviNorFile = CommonConverterTools.CreateRalviNor2Document(
                    action200.ActionGroup,
                    ModuleId.AUD,
                    "2",
                    action200.NoahModuleId);

                // The choice between the two session classes is read from the settings singleton
                // on every call, so a change to that flag affects the next load.
                Data.Himsa.Aud.Format200.AudioSession audioSession = Data.Himsa.Aud.Format200.SettingsDictionaryFactory.Instance.AkuWinCompatibilityForLoading
                                       ? new Data.Himsa.Aud.Format200.AudioSessionAkuWin()
                                       : new Data.Himsa.Aud.Format200.AudioSession();

                audioSession.ReadFromBlob(CommonConverterTools.GetPublicStreamFromPublicPartInternal(action200.PublicData), action200.NoahModuleId);
                // SaveToXML takes the document by ref, so it may replace the instance created
                // above. Whatever the variable holds afterwards is returned.
                audioSession.SaveToXML(ref ralviNorFile);

                return ralviNorFile;
            }
            catch (Exception e)
            {
                Helpers.Logger.Log.Error(@"Action3rdParty failed in Load", e);
            }

            return null;
        }
    }
}
