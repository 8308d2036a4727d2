/*
 * Prints a page element that lists the hardware of the sessions it holds. Each session that has
 * data and passes the module filter in ElementSettings.Modules gives one line with its module id,
 * hardware name and unique id. Sessions are given once through the constructor and kept in
 * sessionList, which GetText reads at every Print. Menu choices reach the element through the
 * shadowing PrintType setter, which opens the format dialog, opens the module selector or rotates
 * the element, and each choice ends with SetData. Print builds a StringFormat from the settings,
 * rotates the bounds, can scale the font, draws the text line by line and then draws an optional
 * border.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.UI;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.UI;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic;
using ZALNERO.Common.PrintWizard.Properties;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements
{
    /// <summary>
    /// General Print Element - Hardware name
    /// </summary>
    public class HardwareName : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Default element type
        /// </summary>
        private const string defaultType = "default";
        /// <summary>
        /// Format element type
        /// </summary>
        private const string formatText = "FormatText";
        /// <summary>
        /// Select modules element type
        /// </summary>
        private const string selectModules = "SelectModules";
        /// <summary>
        /// General Print Element
        /// </summary>
        private const string printElementName = "HardwareName";
        /// <summary>
        /// Rotate component
        /// </summary>
        private const string rotateText = "Rotate";

        /// <summary>
        /// Sessions shown by this element. Only PopulateSessions fills it and GetText reads it on
        /// every Print, so the printout shows the list as it was when last populated.
        /// </summary>
        private readonly List<ISession> sessionList = new List<ISession>();

        /// <summary>
        /// Initializes a new instance of the HardwareName class
        /// </summary>
        public HardwareName()
            : base()
        {
            // Defaults are written into ElementSettings before SetData runs. Modules starts at
            // 2047, which GetText casts to Modules when filtering sessions.
            PrintName = printElementName;
            ElementSettings.CultureInfo = String.Empty;
            ElementSettings.UseCurrentCulture = true;
            ElementSettings.DateTimeFormat = DateTimeFormat.Format4;
            ElementSettings.FitToSize = false;
            ElementSettings.RoundedCorners = false;
            ElementSettings.Modules = 2047;
            SetData();

            PrintDisplayName = "Hardware";
            // Only the first entry, marked true, is the display entry; the other three are actions
            // that the PrintType setter handles.
            SetPrintTypes = new PageElementTypeCollection(new PageElementType[] {
                new PageElementType(defaultType, Properties.Resources.DisplayText, true),
                new PageElementType(formatText, Properties.Resources.Format, false),
                new PageElementType(selectModules, Properties.Resources.Modules , false),
                new PageElementType(rotateText, Properties.Resources.Rotate, false)});
            // Assigned through base because the shadowing setter below never stores a value; it
            // only runs the action the entry names.
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Initializes a new instance of the HardwareName class
        /// </summary>
        public HardwareName(IEnumerable<SELDAVEX.Common.DatabaseInterface.ISession> currentSessions)
            : this()
        {
            // Runs after the parameterless constructor, so the defaults are in place before the
            // sessions are stored.
            PopulateSessions(currentSessions);
        }

        /// <summary>
        /// Gets and Sets the current element print type
        /// </summary>
        /// <value>The print type.</value>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            // The setter runs an action and leaves base.PrintType unchanged, so the getter keeps
            // returning the default entry; null and the default type do nothing.
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case formatText:
                            // On OK the format dialog copies its results into ElementSettings and
                            // TextFont and then calls SetData; the refresh callback is empty here.
                            DisplayFormatDialog(this, true, true, () => { this.SetData(); }, () => { });
                            break;
                        case selectModules:
                            DisplayModuleSelector();
                            break;
                        case rotateText:
                            // Rotation moves in quarter turns and wraps back to 0: 0, 90, 180,
                            // 270, then 0 again.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }

                            SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the element
        /// </summary>
        /// <param name="content">contents of live page</param>
        /// <param name="control">Control to print</param>
        /// <param name="printMode">This is the print mode that will be used</param>
        public void Print(Graphics content, IControl control, PrintMode printMode)
        {
            // Maps the enum to the bool overload, and only PrintMode.Print gives true.
            Print(content, control, printMode == PrintMode.Print);
        }

        /// <summary>
        /// Prints the element
        /// </summary>
        /// <param name="content">contents of live page</param>
        /// <param name="control">Control to print</param>
        /// <param name="designMode">This is the print mode that will be used</param>        
        public void Print(Graphics content, IControl control, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic) { Trimming = StringTrimming.None };

            // Set text format for print
            stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            if (!ElementSettings.Wrap)
            {
                stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
            }
            stringFormat.FormatFlags |= StringFormatFlags.NoClip;
            // XOR toggles LineLimit; GenericTypographic sets it, so this clears it and a last line
            // that only partly fits is still drawn.
            stringFormat.FormatFlags ^= StringFormatFlags.LineLimit;

            // Align text
            if (ElementSettings.HorizontalAlignment == (int)System.Windows.Forms.HorizontalAlignment.Center)
            {
                stringFormat.Alignment = StringAlignment.Center;
            }
            else if (ElementSettings.HorizontalAlignment == (int)System.Windows.Forms.HorizontalAlignment.Right)
            {
                stringFormat.Alignment = StringAlignment.Far;
            }
            else
            {
                // Left, and any stored value other than Center or Right, ends up here.
                stringFormat.Alignment = StringAlignment.Near;
            }

            stringFormat.LineAlignment = StringAlignment.Near;

            // Bounds to paint into
            Rectangle bounds = Rectangle.Truncate(control.PrintBounds);
            // Rotate takes bounds by ref, so the text, the font scaling and the border all use the
            // rectangle as it comes back.
            Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);

            // TextFont is set by the format dialog; until then the normal font is used.
            Font font = TextFont ?? Fonts.Normal;

            string text = GetText();
            if (ElementSettings.FitToSize)
            {
                // The size is measured on the whole text, so every line shares one font size, kept
                // between 4 and 500.
                font = Shapes.ScaleFont(content, 4f, 500f, bounds.Size, text, font, stringFormat);
            }

            // Each line is drawn on its own so it can have its own brush, and every line reuses
            // the full bounds. To keep lines on separate rows, each line is prefixed with one
            // break per earlier line, and every line also gets a leading space; the third line,
            // for example, is drawn as " \r\n \r\n " plus its text.
            string[] lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string newline = " ";
            foreach (string line in lines)
            {
                // A line that starts with a tab is drawn gray with the tab removed; any other line
                // is drawn black and whole.
                Brush currentBrush = line.StartsWith("\t") ? Brushes.Gray : Brushes.Black;
                string printLine = newline + (currentBrush == Brushes.Gray ? line.Substring(1, line.Length - 1) : line);
                content.DrawString(printLine, font, currentBrush, bounds, stringFormat);

                newline += "\r\n ";
            }

            if (ElementSettings.Border)
            {
                //this draws the border
                DrawBorder(content, bounds);
            }
        }

        /// <summary>
        /// A null argument returns early and keeps the previous list; any other argument replaces
        /// the list rather than adding to it.
        /// </summary>
        protected void PopulateSessions(IEnumerable<ISession> sessions)
        {
            if (sessions == null) return;

            sessionList.Clear();
            sessionList.AddRange(sessions);
        }

        private string GetText()
        {
            // Returns an empty string when no session passes, and drops entries with no hardware
            // name before joining. Because the seed is empty, the first entry is taken as it is
            // and each later one follows a newline, so there is no leading or trailing break.
            return sessionList
                .SessionsWithData()
                .FilterBySelectedModules((Modules)ElementSettings.Modules)
                .Select(GetHardwareInfo)
                .Where(x => !String.IsNullOrEmpty(x))
                .Aggregate(
                    string.Empty,
                    (current, next) =>
                        string.IsNullOrEmpty(current)
                            ? next
                            : current + Environment.NewLine + next);
        }

        private string GetHardwareInfo(ISession session)
        {
            // Returns an empty string, which GetText drops, when there is no hardware info or its
            // name is empty; otherwise it returns the module id, a dash, the name and the unique
            // id in parentheses.
            var moduleId = session.ModuleId.ToModuleIdEnum();
            var hardwareInfo = session.GetHardwareInfo();
            if (string.IsNullOrEmpty(hardwareInfo?.Name))
            {
                return string.Empty;
            }
            return $"{moduleId}-{hardwareInfo.Name} ({hardwareInfo.UniqueId})";
        }

        private void DisplayModuleSelector()
        {
            // The selector opens on the current mask. Only OK writes the new mask back as an int
            // and calls SetData; any other result keeps the old mask.
            var modSelector = new ModuleSelector((Modules)ElementSettings.Modules);
            modSelector.GroupboxText = Resources.PrintShowDatesFrom;

            if (modSelector.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ElementSettings.Modules = (int)modSelector.GetModules;
                SetData();
            }
        }

        public void DrawBorder(Graphics g, Rectangle bounds)
        {
            // The path follows the bounds passed in, which Print has already rotated.
            // RoundedCorners chooses all corners or none, and the using block disposes the path
            // after drawing.
            using (System.Drawing.Drawing2D.GraphicsPath path = Shapes.GetRectanglePath(bounds, (ElementSettings.RoundedCorners ? Corners.All : Corners.None), 5))
            {
                g.DrawPath(Pens.Black, path);
            }
        }

        /// <summary>
        /// Static, so it works on any PrintElementBase. The settings are copied into the dialog and
        /// written back only on OK: the font goes both to TextFont and, serialized, to
        /// ElementSettings.Font, and then saveSettings runs before refreshUi. Any other result
        /// changes nothing and calls neither callback.
        /// </summary>
        public static void DisplayFormatDialog(
            PrintElementBase printElement,
            bool enableTextWrap,
            bool enableFitToSize,
            System.Action saveSettings,
            System.Action refreshUi)
        {
            var formatUi = new Format();
            formatUi.Text = "Format";
            formatUi.Border = printElement.ElementSettings.Border;
            formatUi.RoundedCorners = printElement.ElementSettings.RoundedCorners;
            formatUi.FitToSize = printElement.ElementSettings.FitToSize;
            formatUi.TextWrap = printElement.ElementSettings.Wrap;

            formatUi.EnableTextWrap = enableTextWrap;
            formatUi.EnableFitToSize = enableFitToSize;

            // With no saved font, the dialog opens on the normal font.
            if (printElement.ElementSettings.Font != null)
            {
                formatUi.TextFont = ZALNERO.Common.UI.Logic.Serializer.ToFont(printElement.ElementSettings.Font);
            }
            else
            {
                formatUi.TextFont = ZALNERO.Common.UI.Fonts.Normal;
            }
            
            if (formatUi.ShowDialog(printElement) == System.Windows.Forms.DialogResult.OK)
            {
                printElement.TextFont = formatUi.TextFont;
                printElement.ElementSettings.Border = formatUi.Border;
                printElement.ElementSettings.RoundedCorners = formatUi.RoundedCorners;
                printElement.ElementSettings.FitToSize = formatUi.FitToSize;
                printElement.ElementSettings.Wrap = formatUi.TextWrap;
                printElement.ElementSettings.Font = ZALNERO.Common.UI.Logic.Serializer.ToString(formatUi.TextFont);

                saveSettings();
                refreshUi();
            }
        }

    }
}
