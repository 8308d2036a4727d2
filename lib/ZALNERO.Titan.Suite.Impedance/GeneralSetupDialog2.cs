/*
 * Builds the impedance module's general setup dialog in code: an ear group with two radio buttons,
 * the print-to-file control, and OK and Cancel buttons. The caller fills the controls by setting
 * EarSettings and PrintToFileSettings, then reads EarSide and PrintToFileSettings once the dialog
 * closes. The PrintToFileSettings getter writes the controls' values into the object it holds and
 * returns that same instance.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.UI;
using ZALNERO.Common.UI;
using Resources = ImpCommon.Properties.Resources;
using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// The impedance module's general setup: the ear the module starts with and the printing to
    /// file (folder, file name, opening the file).
    /// </summary>
    public class GeneralSetupDialog2 : GradientForm
    {
        private readonly ZALNERO.Common.UI.RadioButton radioButtonRight;
        private readonly ZALNERO.Common.UI.RadioButton radioButtonLeft;
        private readonly GeneralPrintToFileControl printToFileControl;
        /// <summary>
        /// Starts as a new settings object, so the getter has something to fill even if the setter
        /// was never called.
        /// </summary>
        private IPrintToFileSettings printToFileSettings = new ZALNERO.Common.PrintWizard.GeneralPrintElements.Data.PrintToFileSettings();
        /// <summary>
        /// Only kept for the getter; the dialog never writes the chosen ear into it.
        /// </summary>
        private IEarSettings earSettings;

        public GeneralSetupDialog2()
        {
            Text = SuiteResources.GeneralSetupDialogHeader;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(436, 330);

            var earGroup = new ZALNERO.Common.UI.GroupBox { Text = SuiteResources.StartupEarGroupBoxHeader, Dock = DockStyle.Top, Height = 56 };
            // Right is checked at creation, so one ear is always selected even before EarSettings
            // is set.
            radioButtonRight = new ZALNERO.Common.UI.RadioButton { Text = Resources.StringRight, Location = new Point(12, 24), AutoSize = true, Checked = true };
            radioButtonLeft = new ZALNERO.Common.UI.RadioButton { Text = Resources.StringLeft, Location = new Point(120, 24), AutoSize = true };
            earGroup.Controls.Add(radioButtonRight);
            earGroup.Controls.Add(radioButtonLeft);
            printToFileControl = new GeneralPrintToFileControl { Dock = DockStyle.Top, Height = 230 };
            var okButton = new ZALNERO.Common.UI.Button { Text = ZALNERO.Common.UI.Properties.Resources.Ok, DialogResult = DialogResult.OK };
            var cancelButton = new ZALNERO.Common.UI.Button { Text = ZALNERO.Common.UI.Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
            // With RightToLeft flow, cancelButton is added first and ends up rightmost, with OK to
            // its left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, BackColor = Color.Transparent };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            // Enter presses OK and Esc presses Cancel; each button's DialogResult closes the
            // dialog with that result.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // With Dock Top, the control added last is docked highest. The ear group ends up at
            // the top, then the print-to-file control, then the buttons.
            Controls.Add(buttons);
            Controls.Add(printToFileControl);
            Controls.Add(earGroup);
        }

        /// <summary>The suite's ear settings; the default ear is the one first chosen.</summary>
        public IEarSettings EarSettings
        {
            get
            {
                return earSettings;
            }
            set
            {
                earSettings = value;
                // A null settings object, or any default other than Left, checks Right.
                if (earSettings != null && earSettings.DefaultEarSide == EarSide.Left)
                {
                    radioButtonLeft.Checked = true;
                }
                else
                {
                    radioButtonRight.Checked = true;
                }
            }
        }

        /// <summary>The ear chosen to start with.</summary>
        public EarSide EarSide
        {
            // Anything but Left reads as Right, so this never returns Undefined.
            get { return radioButtonLeft.Checked ? EarSide.Left : EarSide.Right; }
        }

        /// <summary>
        /// The printing to file: the settings given, with what the dialog shows written into them.
        /// </summary>
        public IPrintToFileSettings PrintToFileSettings
        {
            get
            {
                // The values go into the stored object itself, so the instance passed to the
                // setter is changed in place.
                printToFileSettings.Enabled = printToFileControl.PDFPrintEnabled;
                printToFileSettings.Path = printToFileControl.PDFPrintPath;
                printToFileSettings.OpenAfterCreation = printToFileControl.OpenPDFAfterCreation;
                // Each chosen field is paired with the held settings' FileComponentMaxLength. The
                // per-entry lengths from the setter are dropped: with [(A,5),(B,10)] and
                // FileComponentMaxLength 20, this returns [(A,20),(B,20)].
                printToFileSettings.FileNameConfig = printToFileControl.FileNameConfig
                    .Select(selection => new Tuple<SELDAVEX.Common.CommonDbTools.HL7Settings.HL7FieldSelections, int>(selection, printToFileSettings.FileComponentMaxLength)).ToList();
                printToFileSettings.FileNameDelimiter = printToFileControl.FileNameDelimiter;
                return printToFileSettings;
            }
            set
            {
                // The object is kept, not copied; later reads of the getter write into it.
                printToFileSettings = value;
                printToFileControl.PDFPrintEnabled = value.Enabled;
                printToFileControl.PDFPrintPath = value.Path;
                printToFileControl.OpenPDFAfterCreation = value.OpenAfterCreation;
                // The control only takes the field choices; the length in each pair's Item2 is not
                // shown.
                printToFileControl.FileNameConfig = value.FileNameConfig.Select(selection => selection.Item1).ToList();
                printToFileControl.FileNameDelimiter = value.FileNameDelimiter;
            }
        }
    }
}
