/*
 * Builds a fixed-size about dialog for one module. The title and two labels show the module's name
 * and version, and a third label shows the instrument's product name and serial only when the
 * module reports hardware. A single OK button closes the dialog for both Enter and Escape. A null
 * module is tolerated, and the title and labels then simply lack those parts.
 */
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.SuiteCommon.SuiteUi.AboutBox.ModuleAboutBox
{
    /// <summary>
    /// A module's about box: its name and version, and the instrument it works with.
    /// </summary>
    public class ModuleAboutBox : Form
    {
        /// <summary>icon is shown in the title bar; null keeps the standard one.</summary>
        public ModuleAboutBox(IModuleLogic module, Icon icon)
        {
            // With a null module the null-conditional gives null, and string concatenation treats
            // it as empty, so the title is just the about caption and a trailing space.
            Text = Resources.MenuItemAbout + " " + module?.ModuleName;
            if (icon != null)
            {
                Icon = icon;
            }

            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // GrowAndShrink lets the form fit the flow panel, which in turn sizes itself around
            // its labels and button.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12), WrapContents = false };
            layout.Controls.Add(new Label { Text = module?.ModuleName, AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) });
            layout.Controls.Add(new Label { Text = Resources.VersionTitle + " " + module?.ModuleVersion, AutoSize = true });
            if (module?.Hardware != null)
            {
                layout.Controls.Add(new Label { Text = module.Hardware.ProductName + " " + module.Hardware.Serial, AutoSize = true });
            }

            var buttonOk = new Button { Text = Resources.OkButton, DialogResult = DialogResult.OK, Size = new Size(85, 26) };
            layout.Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            // The OK button is both accept and cancel button, so Enter and Escape both close the
            // dialog with OK.
            CancelButton = buttonOk;
            Controls.Add(layout);
        }
    }
}
