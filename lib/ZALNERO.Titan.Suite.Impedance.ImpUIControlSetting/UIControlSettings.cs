using System;
using System.Windows.Forms;
using System.Xml;
using ImpCommon;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// Stands in a saved view layout for a display control until the real control replaces it: it
    /// carries the control's name and the display settings read for it. The settings read both the
    /// ControlAttributes element and the AssociatedControls element a test view hands over.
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
            xmlControl = CreateSettings(controlName);
        }

        /// <summary>
        /// The settings object of the display control with the name; a name without one throws.
        /// </summary>
        private static XmlInterface CreateSettings(string controlName)
        {
            if (controlName == ImpConstants.WideBandTympanometryControlName)
            {
                return new WideBandTympanometryLayoutSettings();
            }
            if (controlName == ImpConstants.TympControlName || controlName == ImpConstants.SweptProbeToneControlName)
            {
                return new TympControlSettings();
            }
            if (controlName == ImpConstants.ReflexControlName)
            {
                return new ReflexControlSettings();
            }
            if (controlName == ImpConstants.ReflexDecayControlName)
            {
                return new DecayControlSettings();
            }
            if (controlName == ImpConstants.ReflexLatencyControlName)
            {
                return new LatencyControlSettings();
            }
            if (controlName == ImpConstants.ETF1ControlName)
            {
                return new ETF1ControlSettings();
            }
            if (controlName == ImpConstants.ETF2ControlName)
            {
                return new ETF2ControlSettings();
            }
            if (controlName == ImpConstants.ETF3ControlName)
            {
                return new ETF3ControlSettings();
            }
            if (controlName == ImpConstants.CommentControlName)
            {
                return new CommentControlSettings();
            }
            if (controlName == ImpConstants.EntertainmentControlName)
            {
                return new EntertainmentControlSettings();
            }
            if (controlName == ImpConstants.WideBandAbsorbanceControlName || controlName == ImpConstants.WideBandTympDualAbsorbanceControlName)
            {
                return new WideBandAbsorbanceControlSettings();
            }
            if (controlName == ImpConstants.WideBandTymp3DControlName)
            {
                return new WideBandTymp3DControlSettings();
            }
            if (controlName == ImpConstants.WideBandTympTripleTympControlName || controlName == ImpConstants.WideBandGeneralTympControlName)
            {
                return new WBTTripleTympControlSettings();
            }
            if (controlName == ImpConstants.ESRTControlName)
            {
                return new ESRTControlSettings();
            }
            throw new ArgumentException("No display settings for the control " + controlName, nameof(controlName));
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
