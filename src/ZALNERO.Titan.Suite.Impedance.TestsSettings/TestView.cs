/*
 * Holds the layout of a test view (a table panel of display controls with row and column
 * percentages) and the tests the view belongs to, and writes it to and reads it from XML.
 * LoadFromXML rebuilds the panel from scratch: rows first, then columns, then each control in its
 * cell with its spans. SaveToXML writes the same structure back, but it writes a view tied to
 * tests only inside the first associated test's block. CleanUp disposes the controls and drops the
 * panel.
 */
using ZALNERO.Common.Data;
using ZALNERO.Common.UI;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace ZALNERO.Titan.Suite.Impedance.TestsSettings
{
    public class TestView
    {
        public ZALNERO.Common.UI.TableLayoutPanel Panel { get; set; } = new ZALNERO.Common.UI.TableLayoutPanel();

        private byte[] dockingInfo;

        /// <summary>
        /// Zero-based positions of the tests this view belongs to; the first one decides which Test
        /// block SaveToXML writes the view under.
        /// </summary>
        public List<int> AssociatedTests = new List<int>();

        /// <summary>
        /// A combined view belongs to the whole protocol: its AssociatedTests are not reloaded, and
        /// the save placement check skips it.
        /// </summary>
        public bool IsCombined;

        public void LoadFromXML(XmlElement element)
        {
            // A null element leaves the view unchanged.
            if(element == null)
            {
                return;
            }

            IsCombined = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "IsCombined").InnerText);

            // Clearing first makes a load replace the layout instead of appending to it; the
            // removed controls are not disposed here.
            Panel.Controls.Clear();
            Panel.RowStyles.Clear();
            Panel.ColumnStyles.Clear();

            // For a combined view, AssociatedTests keeps whatever it held before.
            if (!IsCombined)
            {
                XmlNodeList testNumberNodes = XmlHelper.SelectNodes(element, "AssociatedDisplays/TestNumber");

                AssociatedTests.Clear();
                foreach(XmlElement testNumberNode in testNumberNodes)
                {
                    AssociatedTests.Add(XmlConvert.ToInt32(testNumberNode.InnerText));
                }
            }

            XmlElement table = XmlHelper.SelectSingleNode(element, "TableLayoutPanel");
            XmlNode rows = XmlHelper.SelectSingleNode(table, "TableRows");
            XmlNode cols = XmlHelper.SelectSingleNode(table, "TableCols");
            XmlNodeList controls = XmlHelper.SelectNodes(table, "Control");

            XmlNodeList rowNodes = XmlHelper.SelectNodes((XmlElement)rows, "TableRow");
            XmlNodeList colNodes = XmlHelper.SelectNodes((XmlElement)cols, "TableCol");

            foreach (XmlElement row in rowNodes)
            {
                // Every row and column becomes a percent style, whatever it was saved as; e.g.
                // heights 60 and 40 give two rows taking 60% and 40% of the height.
                float percentHeight = (float)XmlConvert.ToDouble(XmlHelper.SelectSingleNode(row, "Height").InnerText);
                Panel.RowStyles.Add(new RowStyle(SizeType.Percent, percentHeight));
            }
            foreach (XmlElement col in colNodes)
            {
                float percentWidth = (float)XmlConvert.ToDouble(XmlHelper.SelectSingleNode(col, "Width").InnerText);
                Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, percentWidth));
            }

            foreach (XmlElement control in controls)
            {
                int rowIndex = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(control, "RowIndex").InnerText);
                int colIndex = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(control, "ColIndex").InnerText);
                int rowSpan = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(control, "RowSpan").InnerText);
                int colSpan = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(control, "ColSpan").InnerText);
                string controlName = XmlHelper.SelectSingleNode(control, "ControlName").InnerText;

                UIControlSettings controlSettings = new UIControlSettings(controlName);
                controlSettings.LoadFromXML(XmlHelper.SelectSingleNode(control, "ControlAttributes"));
                controlSettings.Name = controlName;
                // The collection's Add takes the column before the row; AssociatedControls is
                // loaded only after the control sits in the panel.
                Panel.Controls.Add(controlSettings, colIndex, rowIndex);
                Panel.SetRowSpan(controlSettings, rowSpan);
                Panel.SetColumnSpan(controlSettings, colSpan);

                // Load the control settings
                controlSettings.xmlControl.LoadFromXML(XmlHelper.SelectSingleNode(control, "AssociatedControls"));
            }
        }

        public XmlElement SaveToXML(XmlElement parent)
        {
            // A view tied to no test and not combined is not written, and null is returned.
            if(AssociatedTests.Count == 0 && !IsCombined)
            {
                return null;
            }
            //Add the block to parent
            if(parent.ParentNode != null)
            {
                // The test's number counted from 1: the view sits in Test/Settings/TypeSettings/<type>,
                // so it is the Test elements up to and including its own, e.g. 3 for the third test.
                int siblingNumberBeforeAdding = parent.SelectNodes("ancestor::*[local-name()='Test'][1]/preceding-sibling::*[local-name()='Test']").Count + 1;
                XmlElement testView = XmlHelper.SelectSingleNode((XmlElement)parent.ParentNode, "TestView");

                if(testView != null)
                {
                    // the testview node will be replaced.
                    siblingNumberBeforeAdding--;
                }

                // Check if we save these setting in a right place
                if (!IsCombined && siblingNumberBeforeAdding != AssociatedTests[0] + 1)
                {
                    // Dont save this as a child
                    return null;
                }
            }


            // Reached for a combined view, for a parent without a parent node, or inside the test
            // that matches the first associated index; e.g. AssociatedTests [2] passes only inside
            // the third Test, so a view shared by several tests is written once.
            XmlElement result = XmlHelper.AddElement(parent, "TestView");

            XmlHelper.AddElement(result, "IsCombined", IsCombined.ToString().ToLower());
            XmlElement associatedDisplays = XmlHelper.AddElement(result, "AssociatedDisplays");
            foreach(int test in AssociatedTests)
            {
                XmlHelper.AddElement(associatedDisplays, "TestNumber", test.ToString());
            }

            XmlElement table = XmlHelper.AddElement(result, "TableLayoutPanel");
            XmlElement rows = XmlHelper.AddElement(table, "TableRows");
            foreach (RowStyle row in this.Panel.RowStyles)
            {
                XmlElement rowElement = XmlHelper.AddElement(rows, "TableRow");
                XmlHelper.AddElement(rowElement, "Height",row.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            XmlElement cols = XmlHelper.AddElement(table, "TableCols");
            foreach (ColumnStyle col in this.Panel.ColumnStyles)
            {
                XmlElement colElement = XmlHelper.AddElement(cols, "TableCol");
                XmlHelper.AddElement(colElement, "Width", col.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            foreach (Control control in Panel.Controls)
            {
                XmlElement controlNode = XmlHelper.AddElement(table, "Control");
                XmlHelper.AddElement(controlNode, "RowIndex", Panel.GetCellPosition(control).Row.ToString());
                XmlHelper.AddElement(controlNode, "ColIndex", Panel.GetCellPosition(control).Column.ToString());
                XmlHelper.AddElement(controlNode, "RowSpan", Panel.GetRowSpan(control).ToString());
                XmlHelper.AddElement(controlNode, "ColSpan", Panel.GetColumnSpan(control).ToString());
                XmlHelper.AddElement(controlNode, "ControlName", control.Name);

                // Every control in the panel must implement ControlTransferInterface and return
                // settings that implement XmlInterface, or these casts throw InvalidCastException.
                ControlTransferInterface transfer = (ControlTransferInterface)control;
                ControlSettings controlSettings = transfer.GetControlSettings();
                XmlElement controlAttributes = XmlHelper.AddElement(controlNode, "AssociatedControls");
                controlSettings.SaveToXML(controlAttributes);
                XmlInterface xml = (XmlInterface)controlSettings;
                xml.SaveToXML(controlNode);
             }

            return result;
        }

        /// <summary>
        /// Held in memory only: neither SaveToXML nor LoadFromXML touches it.
        /// </summary>
        public byte[] DockingInfo
        {
            get { return dockingInfo; }
            set { dockingInfo = value; }
        }

        internal TestView Clone()
        {
            // Panel and the docking array are shared with the original, not copied, and only
            // AssociatedTests gets a new list, so CleanUp on either view disposes the controls
            // that both show.
            TestView result = new TestView
            {
                Panel = this.Panel,
                dockingInfo = this.dockingInfo,
                IsCombined = this.IsCombined
             };
            result.AssociatedTests.AddRange(this.AssociatedTests);
            return result;
        }

        /// <summary>
        /// Returns 0 after CleanUp, when Panel is null.
        /// </summary>
        public int GetNumberOfControlls()
        {
            if (Panel != null && Panel.Controls != null)
            {
                return Panel.Controls.Count;
            }
            else
            {
                return 0;
            }
        }

        public void CleanUp()
        {
            //Clean up the controls
            if (Panel != null)
            {
                // The controls are copied to an array first because disposing a control removes it
                // from the panel's collection, which would disturb a loop over the live
                // collection; each control must be a UserControl or the foreach cast throws.
                Control[] displays = new Control[Panel.Controls.Count];
                Panel.Controls.CopyTo(displays, 0);
                foreach (UserControl display in displays)
                {
                    display.Dispose();
                }
                Panel.Controls.Clear();
            }
            Panel = null;
        }
    }
}
