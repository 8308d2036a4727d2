using System;
using System.Windows.Forms;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.UI;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog choosing which test of the session a print element shows, counted from 1.
    /// </summary>
    public class IndexSelector : ElementDialog
    {
        private readonly NumericUpDown indexBox;

        public IndexSelector()
        {
            Text = Resources.StringPrintSelectIndex;
            indexBox = AddRow(Resources.SelectIndex, new NumericUpDown { Minimum = 1, Maximum = 99, Width = 60 });
        }

        /// <summary>The test's number; values below 1 are taken as 1.</summary>
        public int Index
        {
            get { return (int)indexBox.Value; }
            set { indexBox.Value = Math.Min(indexBox.Maximum, Math.Max(indexBox.Minimum, value)); }
        }
    }
}
