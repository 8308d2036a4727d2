/*
 * Round-trips the wideband tympanometry control's settings through XML. The settings are saved
 * under a parent and loaded from the child element they write, refused on an element of another
 * name, and carried inside a test view's saved layout. A loaded layout holds a settings
 * placeholder named for the wideband view, not the view itself.
 */
using System.Linq;
using System.Xml;
using Xunit;
using ImpCommon;
using ImpTestUI.WBT;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;

namespace Tests.Impedance
{
    public class ControlSettingsTests
    {
        [Fact]
        public void WideBandTympanometrySettingsSavedUnderAParentLoadBackEqual()
        {
            var document = new XmlDocument();
            var parent = document.AppendChild(document.CreateElement("Control")) as XmlElement;
            // SaveToXML writes a ControlAttributes child under the parent given, which the load
            // below selects.
            new WideBandTympanometryControlSettings { showLeft = true, showRight = false, showSelectedEar = false }.SaveToXML(parent);

            var loaded = new WideBandTympanometryControlSettings();
            // Load takes the written element itself, not its parent.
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

            // Handing over the parent instead makes LoadFromXML throw a plain Exception;
            // Assert.Throws matches that exact type.
            var refused = Assert.Throws<System.Exception>(() => new WideBandTympanometryControlSettings().LoadFromXML(parent));
            Assert.Equal("Invalid input", refused.Message);
        }

        [Fact]
        public void ATestViewLayoutWithTheWidebandTympanometryViewLoadsBackAsSaved()
        {
            var control = new WideBandTympanometryControl();
            ((ControlTransferInterface)control).SetControlSettings(new WideBandTympanometryControlSettings { showLeft = true, showRight = false, showSelectedEar = false, AssociatedTests = { 0 } });
            var view = new TestView();
            view.AssociatedTests.Add(0);
            view.Panel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100));
            view.Panel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100));
            // One column and one row at 100 percent give a single full-size cell for the one
            // control.
            view.Panel.Controls.Add(control, 0, 0);
            var document = new XmlDocument();
            XmlElement protocol = (XmlElement)document.AppendChild(document.CreateElement("Protocol"));
            // SaveToXML returns the element it wrote, and that element is what LoadFromXML reads
            // back.
            XmlElement saved = view.SaveToXML((XmlElement)protocol.AppendChild(document.CreateElement("Test")));

            var loaded = new TestView();
            loaded.LoadFromXML(saved);

            // The loaded panel holds a UIControlSettings placeholder rather than the view; the
            // view's settings sit in its xmlControl.
            var placeholder = Assert.IsType<UIControlSettings>(Assert.Single(loaded.Panel.Controls.Cast<System.Windows.Forms.Control>()));
            Assert.Equal(ImpConstants.WideBandTympanometryControlName, placeholder.Name);
            var settings = Assert.IsAssignableFrom<WideBandTympanometryControlSettings>(placeholder.xmlControl);
            Assert.True(settings.showLeft);
            Assert.False(settings.showRight);
            Assert.False(settings.showSelectedEar);
            Assert.Equal(new[] { 0 }, loaded.AssociatedTests.ToArray());
        }
    }
}
