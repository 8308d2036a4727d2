using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting
{
    /// <summary>
    /// The display settings of one test view control, written into the view's layout: the tests
    /// the control shows and what the settings write of themselves (through their XmlInterface).
    /// </summary>
    public abstract class ControlSettings
    {
        /// <summary>
        /// The indexes of the protocol's tests the control shows; empty for all.
        /// </summary>
        public List<int> AssociatedTests { get; set; } = new List<int>();

        /// <summary>
        /// Writes the settings under the parent, as their XmlInterface does.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            ((XmlInterface)this).SaveToXML(parent);
        }
    }
}
