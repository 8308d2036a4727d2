/*
 * Round trips AUD setups through XML: each test writes a setup into a fresh Settings element and
 * loads a new setup from it. Tone edits made on the clone lists are expected in the loaded setup's
 * own lists. Speech settings are expected to load a stored EarCD1 on channel two as Ear2.
 */
using System.Xml;
using Xunit;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.SettingsData;

namespace Tests.Suite
{
    public class AudSettingsTests
    {
        /// <summary>
        /// A new document for each test keeps the tests from sharing written elements.
        /// </summary>
        private static XmlElement NewParent()
        {
            XmlDocument document = new XmlDocument();
            return (XmlElement)document.AppendChild(document.CreateElement("Settings"));
        }

        [Fact]
        public void ToneSettingsSaveTheEditedClassificationBands()
        {
            ToneSetup edited = new ToneSetup();
            // The edit is made on the clone, yet the assertions below read the loaded setupData,
            // so saving must write the clone's values.
            edited.ClassificationsAreasList.setupDataClone[2].Max = 45;
            edited.ClassificationsAreasList.IsShowenClone = true;
            XmlElement parent = NewParent();
            edited.GetSettingsAsXml(parent, true, null);

            ToneSetup loaded = new ToneSetup();
            loaded.LoadSettings(parent);
            Assert.Equal(45, loaded.ClassificationsAreasList.setupData[2].Max);
            Assert.True(loaded.ClassificationsAreasList.IsShowen);
        }

        [Fact]
        public void SpeechSettingsMapAStoredEarCD1OnChannelTwoToEar2()
        {
            SpeechSetup saved = new SpeechSetup();
            saved.InputChannel2 = InputChannel.EarCD1;
            XmlElement parent = NewParent();
            saved.GetSettingsAsXml(parent);

            SpeechSetup loaded = new SpeechSetup();
            loaded.LoadSettings(parent);
            // The stored EarCD1 is not loaded as written; it is expected to come back as Ear2.
            Assert.Equal(InputChannel.Ear2, loaded.InputChannel2);
        }
    }
}
