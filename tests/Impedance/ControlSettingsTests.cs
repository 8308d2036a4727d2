using System.Xml;
using Xunit;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;

namespace Tests.Impedance
{
    public class ControlSettingsTests
    {
        [Fact]
        public void WideBandTympanometrySettingsSavedUnderAParentLoadBackEqual()
        {
            var document = new XmlDocument();
            var parent = document.AppendChild(document.CreateElement("Control")) as XmlElement;
            new WideBandTympanometryControlSettings { showLeft = true, showRight = false, showSelectedEar = false }.SaveToXML(parent);

            var loaded = new WideBandTympanometryControlSettings();
            loaded.LoadFromXML((XmlElement)parent.SelectSingleNode("ControlAttributes"));

            Assert.True(loaded.showLeft);
            Assert.False(loaded.showRight);
            Assert.False(loaded.showSelectedEar);
        }

        [Fact]
        public void WideBandTympanometrySettingsRefuseAnElementTheyDidNotWrite()
        {
            var document = new XmlDocument();
            var parent = document.AppendChild(document.CreateElement("Control")) as XmlElement;

            Assert.ThrowsAny<System.Exception>(() => new WideBandTympanometryControlSettings().LoadFromXML(parent));
        }
    }
}
