using System;
using System.Windows.Forms;
using System.Xml;
using ImpCommon;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Stands in a saved view layout for a display control until the real control replaces it: it
    /// carries the control's name and the display settings read for it.
    /// </summary>
    public class UIControlSettings : UserControl
    {
        /// <summary>
        /// The display settings of the control this one stands for.
        /// </summary>
        public XmlInterface xmlControl;

        /// <summary>
        /// Makes the settings object of the display control with the given name (one of the control
        /// names in ImpConstants); a name without one throws.
        /// </summary>
        public UIControlSettings(string controlName)
        {
            Name = controlName;
            if (controlName == ImpConstants.WideBandTympanometryControlName)
            {
                xmlControl = new WideBandTympanometryControlSettings();
            }
            else
            {
                throw new ArgumentException("No display settings for the control " + controlName, nameof(controlName));
            }
        }

        /// <summary>
        /// Reads the control's settings from its ControlAttributes element; a missing element keeps the
        /// defaults.
        /// </summary>
        public void LoadFromXML(XmlElement element)
        {
            if (element != null)
            {
                xmlControl.LoadFromXML(element);
            }
        }
    }
}
