/*
 * Builds a dialog whose rows pick a date format, a culture, a font and the fit and wrap options,
 * each exposed as a property the caller reads and writes. The format list holds DateTimeFormat
 * values but shows each as the present time in the chosen culture, so whenever the culture choice
 * changes the list is refilled to redraw those samples while keeping the selection. GetFormat and
 * GetCultureInfo are static and work without a dialog instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// Dialog for how a date element writes its dates: format, culture, font, fitting and
    /// wrapping.
    /// </summary>
    public class DateSetup : ElementDialog
    {
        private readonly System.Windows.Forms.ComboBox formatBox;
        private readonly System.Windows.Forms.ComboBox cultureBox;
        private readonly System.Windows.Forms.CheckBox currentCultureBox;
        private readonly System.Windows.Forms.CheckBox fitToSizeBox;
        private readonly System.Windows.Forms.CheckBox textWrapBox;

        public DateSetup()
        {
            Text = Properties.Resources.EnterSetup;
            formatBox = AddRow(Properties.Resources.Format, new System.Windows.Forms.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 });
            // Each item stays a DateTimeFormat; this handler only changes its shown text to the
            // current time written with that item's format string, so Format2 appears in the
            // selected culture's long date pattern.
            formatBox.Format += (sender, e) => e.Value = DateTime.Now.ToString(GetFormat((DateTimeFormat)e.ListItem), SelectedCulture);
            // Runs before the culture controls are created, starting the list on Format1.
            FillFormats(DateTimeFormat.Format1);
            currentCultureBox = AddCheckBox(Properties.Resources.UseCurrentCulture);
            cultureBox = AddRow(Properties.Resources.CultureName, new System.Windows.Forms.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 });
            cultureBox.Items.AddRange(System.Globalization.CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(culture => culture.Name).Select(culture => culture.Name).ToArray());
            currentCultureBox.CheckedChanged += (sender, e) =>
            {
                // The name box is disabled while the current culture is used, since
                // SelectedCulture then ignores it.
                cultureBox.Enabled = !currentCultureBox.Checked;
                // Refills the list so the samples redraw in the newly chosen culture, passing
                // Format to keep the selection.
                FillFormats(Format);
            };
            cultureBox.SelectedIndexChanged += (sender, e) => FillFormats(Format);
            AddFontRow();
            fitToSizeBox = AddCheckBox(Properties.Resources.FitToSize);
            textWrapBox = AddCheckBox(Properties.Resources.TextWrap);
        }

        public DateTimeFormat Format
        {
            // Items are boxed DateTimeFormat values, so the selected item unboxes straight back.
            get { return (DateTimeFormat)formatBox.SelectedItem; }
            set { formatBox.SelectedItem = value; }
        }

        /// <summary>The name of the culture dates are written in; empty for none chosen.</summary>
        public string CultureInfo
        {
            // A null selection becomes empty, which GetCultureInfo maps to the current culture.
            get { return (string)cultureBox.SelectedItem ?? string.Empty; }
            set { cultureBox.SelectedItem = value; }
        }

        public bool UseCurrentCulture
        {
            get { return currentCultureBox.Checked; }
            set { currentCultureBox.Checked = value; }
        }

        public bool FitToSize
        {
            get { return fitToSizeBox.Checked; }
            set { fitToSizeBox.Checked = value; }
        }

        public bool TextWrap
        {
            get { return textWrapBox.Checked; }
            set { textWrapBox.Checked = value; }
        }

        /// <summary>Whether the wrap option can be changed.</summary>
        public bool EnableTextWrap
        {
            get { return textWrapBox.Enabled; }
            set { textWrapBox.Enabled = value; }
        }

        private CultureInfo SelectedCulture
        {
            // The checkbox wins over the chosen name; with it unchecked, an empty or unknown name
            // still falls back to the current culture.
            get { return UseCurrentCulture ? System.Globalization.CultureInfo.CurrentCulture : GetCultureInfo(CultureInfo); }
        }

        /// <summary>
        /// Lists the formats, each shown as the present time in the chosen culture.
        /// </summary>
        private void FillFormats(DateTimeFormat selected)
        {
            // Clearing and re-adding every enum value makes the box ask the Format handler for
            // fresh text; the selection is restored afterwards because Clear drops it.
            formatBox.Items.Clear();
            foreach (DateTimeFormat format in Enum.GetValues(typeof(DateTimeFormat)))
            {
                formatBox.Items.Add(format);
            }

            formatBox.SelectedItem = selected;
        }

        /// <summary>
        /// The DateTime format string of <paramref name="format"/>.
        /// </summary>
        public static string GetFormat(DateTimeFormat format)
        {
            // Format4 has no case of its own: it and any value outside the enum reach the default
            // "G", short date with long time.
            switch (format)
            {
                case DateTimeFormat.Format1:
                    return "d";
                case DateTimeFormat.Format2:
                    return "D";
                case DateTimeFormat.Format3:
                    return "g";
                case DateTimeFormat.Format5:
                    return "f";
                case DateTimeFormat.Format6:
                    return "F";
                default:
                    return "G";
            }
        }

        /// <summary>
        /// The culture named <paramref name="name"/>; the current culture for an empty or unknown
        /// name.
        /// </summary>
        public static CultureInfo GetCultureInfo(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                try
                {
                    // An unknown name throws CultureNotFoundException, caught below so the method
                    // falls through to the current culture.
                    return System.Globalization.CultureInfo.GetCultureInfo(name);
                }
                catch (CultureNotFoundException)
                {
                }
            }

            return System.Globalization.CultureInfo.CurrentCulture;
        }
    }
}
