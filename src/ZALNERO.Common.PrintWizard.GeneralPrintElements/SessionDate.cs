/*
 * Prints a page element that lists the creation dates of its sessions, one line for each session
 * that has data and passes the module filter in ElementSettings.Modules. Each date uses the chosen
 * date format and culture. Sessions come in through the constructor and are held in sessionList,
 * which GetText reads at every Print. The shadowing PrintType setter turns menu choices into
 * actions, namely setup, module selection, toggling the border or rotating, and each one ends with
 * SetData. Print lays out the text line by line, draws in gray the lines that repeat the previous
 * line's module, and then draws an optional border.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Threading;
using ZALNERO.Common.UI;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.UI;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic;
using ZALNERO.Common.PrintWizard.Properties;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements
{
    /// <summary>
    /// General Print Element - Session date
    /// </summary>
    public class SessionDate : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Default element type
        /// </summary>
        private const string defaultType = "default";
        /// <summary>
        /// Setup element type
        /// </summary>
        private const string enterSetup = "Setup";
        /// <summary>
        /// Select modules element type
        /// </summary>
        private const string selectModules = "SelectModules";
        /// <summary>
        /// General Print Element
        /// </summary>
        private const string printElementName = "SessionDate";
        /// <summary>
        /// Rotate component
        /// </summary>
        private const string rotateText = "Rotate";
        /// <summary>
        /// Toggle border
        /// </summary>
        private const string toggleBorder = "Border";

        /// <summary>
        /// Filled by PopulateSessions and read by GetText at every Print.
        /// </summary>
        private readonly List<ISession> sessionList = new List<ISession>();

        /// <summary>
        /// Set only by DisplaySetup when the dialog returns OK.
        /// </summary>
        private Font textFont;

        /// <summary>
        /// Initializes a new instance of the SessionDate class
        /// </summary>
        public SessionDate()
            : base()
        {
            // FitToSize starts on, so the date text is scaled to the bounds until setup turns it
            // off. Modules starts at 2047 and is cast to Modules in GetText.
            PrintName = printElementName;
            ElementSettings.CultureInfo = String.Empty;
            ElementSettings.UseCurrentCulture = true;
            ElementSettings.DateTimeFormat = DateTimeFormat.Format4;
            ElementSettings.FitToSize = true;
            ElementSettings.Modules = 2047;
            SetData();

            PrintDisplayName = Properties.Resources.SessionDate;
            // Only the first entry is the display entry; the other four are actions that the
            // PrintType setter runs.
            SetPrintTypes = new PageElementTypeCollection(new PageElementType[] {
                new PageElementType(defaultType, Properties.Resources.DisplayText, true),
                new PageElementType(enterSetup, Properties.Resources.EnterSetup, false),
                new PageElementType(selectModules, Properties.Resources.Modules , false),
                new PageElementType(toggleBorder, Properties.Resources.Border, false),
                new PageElementType(rotateText, Properties.Resources.Rotate, false)});
            // Set through base, since the shadowing setter never stores a value.
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Initializes a new instance of the SessionDate class
        /// </summary>
        public SessionDate(IEnumerable<SELDAVEX.Common.DatabaseInterface.ISession> currentSessions)
            : this()
        {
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
            set
            {
                // The setter only runs actions and never changes base.PrintType; null and the
                // default entry do nothing.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case enterSetup:
                            DisplaySetup();
                            break;
                        case selectModules:
                            DisplayModuleSelector();
                            break;
                        case toggleBorder:
                            // Flips the flag that decides whether Print draws a border after the
                            // text.
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            // Moves in quarter turns and wraps after 270 back to 0.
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

        public void Print(Graphics content, IControl control, PrintMode printMode)
        {
            // Only PrintMode.Print becomes true in the bool overload.
            Print(content, control, printMode == PrintMode.Print);
        }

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
                stringFormat.Alignment = StringAlignment.Near;
            }

            stringFormat.LineAlignment = StringAlignment.Near;

            // Bounds to paint into
            Rectangle bounds = Rectangle.Truncate(control.PrintBounds);
            // Bounds are passed by ref, so the scaling, the drawing and the border all use the
            // rectangle Rotate returns.
            Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);

            // Uses the font picked in setup; until the setup dialog is confirmed this field stays
            // null and the saved font from ElementSettings.Font is used, else the normal font.
            Font font = this.textFont ?? (ElementSettings.Font != null ? ZALNERO.Common.UI.Logic.Serializer.ToFont(ElementSettings.Font) : Fonts.Normal);

            string text = GetText();
            if (ElementSettings.FitToSize)
            {
                // The size is measured on the whole date text, so all lines share one size between
                // 4 and 500.
                font = Shapes.ScaleFont(content, 4f, 500f, bounds.Size, text, font, stringFormat);
            }

            // GetText ends every line with \r\n, so the split leaves a final empty entry, which
            // draws nothing. The prefix holds one \r\n for each earlier line, so each line lands
            // on its own row inside the shared bounds.
            string[] lines = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string newline = "";
            foreach (string line in lines)
            {
                // Lines that GetText marked with a leading tab are drawn gray with the tab
                // removed.
                Brush currentBrush = line.StartsWith("\t") ? Brushes.Gray : Brushes.Black;
                string printLine = newline + (currentBrush == Brushes.Gray ? line.Substring(1, line.Length - 1) : line);
                content.DrawString(printLine, font, currentBrush, bounds, stringFormat);

                newline += "\r\n";
            }

            if (ElementSettings.Border)
            {
                DrawBorder(content, bounds);
            }
        }

        /// <summary>
        /// A null argument leaves the list empty; any other argument replaces the whole list.
        /// </summary>
        protected void PopulateSessions(IEnumerable<ISession> sessions)
        {
            sessionList.Clear();
            sessionList.AddRange(sessions ?? Enumerable.Empty<ISession>());
        }

        private string GetText()
        {
            // The format and culture come from ElementSettings; the current thread culture is used
            // unless UseCurrentCulture is off.
            string getFormat = DateSetup.GetFormat(ElementSettings.DateTimeFormat);
            CultureInfo getCultureInfo;
            if (!ElementSettings.UseCurrentCulture)
            {
                getCultureInfo = DateSetup.GetCultureInfo(ElementSettings.CultureInfo);
            }
            else
            {
                getCultureInfo = Thread.CurrentThread.CurrentCulture;
            }

            string dateText = "";
            // Holds the previous session's module. It starts at default(ModuleId).ToGuid(), so the
            // first session is marked only if its module equals that value.
            var lastModuleId = default(ModuleId).ToGuid();
            foreach (var session in sessionList.SessionsWithData().FilterBySelectedModules((Modules)ElementSettings.Modules))
            {
                // Only back-to-back sessions of the same module are marked, so a module that comes
                // back after another one starts black again. Sessions A, A, B, for example, give "
                // A d1\r\n\t A d2\r\n B d3\r\n", and Print draws the second line gray.
                if (session.ModuleId == lastModuleId)
                {
                    dateText += "\t";
                }
                dateText += " "
                    + session.ModuleId.GetModuleName()
                    + " "
                    + session.CreateDate.ToString(getFormat, getCultureInfo)
                    + "\r\n";
                lastModuleId = session.ModuleId;
            }
            return dateText;
        }

        private void DisplayModuleSelector()
        {
            var modSelector = new ModuleSelector((Modules)ElementSettings.Modules);
            modSelector.GroupboxText = Resources.PrintShowDatesFrom;
            
            if (modSelector.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ElementSettings.Modules = (int)modSelector.GetModules;
                SetData();
            }
        }

        private void DisplaySetup()
        {
            // Text wrap is turned off in the dialog. Its other fields start from ElementSettings,
            // with the normal font when no font is saved.
            DateSetup dialog = new DateSetup();
            dialog.EnableTextWrap = false;

            if (ElementSettings.Font != null)
            {
                dialog.TextFont = ZALNERO.Common.UI.Logic.Serializer.ToFont(ElementSettings.Font);
            }
            else
            {
                dialog.TextFont = ZALNERO.Common.UI.Fonts.Normal;
            }

            dialog.FitToSize = ElementSettings.FitToSize;
            dialog.TextWrap = ElementSettings.Wrap;
            dialog.CultureInfo = ElementSettings.CultureInfo;
            dialog.UseCurrentCulture = ElementSettings.UseCurrentCulture;
            dialog.Format = ElementSettings.DateTimeFormat;

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only OK saves. The font is kept both serialized in ElementSettings.Font and as
                // an object in textFont, and Print prefers textFont.
                ElementSettings.Font = ZALNERO.Common.UI.Logic.Serializer.ToString(dialog.TextFont);
                ElementSettings.FitToSize = dialog.FitToSize;
                ElementSettings.Wrap = dialog.TextWrap;
                ElementSettings.UseCurrentCulture = dialog.UseCurrentCulture;
                this.textFont = dialog.TextFont;
                ElementSettings.DateTimeFormat = dialog.Format;
                ElementSettings.CultureInfo = dialog.CultureInfo;
                SetData();
            }
        }
    }
}
