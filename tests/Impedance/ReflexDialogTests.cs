using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace Tests.Impedance
{
    /// <summary>
    /// The dialogs of the reflex decay and latency tests, made as the impedance screen makes them
    /// for a 1 kHz ipsi stimulus: the warning before a high level and the choice of the level.
    /// </summary>
    public class ReflexDialogTests
    {
        [Fact]
        public void TheReflexWarningAndIntensityDialogsShowEachControlInsideTheirAreaApartFromTheOthers()
        {
            int maximum = StimulusDictionary.GetMaxLevel(Output.Ipsi, Stimulus._1_kHz);
            var warning = new ReflexWarninigDialog(85, maximum, TestType.ReflexDecay);
            warning.SetReflexLevel(95);
            var intensity = new ReflexIntensitySelectionDialog(85, maximum, TestType.ReflexDecay, StimulusDictionary.GetStimulusText(Stimulus._1_kHz));
            foreach (Form dialog in new Form[] { warning, intensity })
            {
                using (dialog)
                {
                    dialog.Show();
                    Application.DoEvents();
                    Apart(dialog);
                }
            }
        }

        /// <summary>Each shown control lies inside its parent's client area and over no other (a group box's children inside it).</summary>
        private static void Apart(Control parent)
        {
            Control[] shown = parent.Controls.Cast<Control>().Where(control => control.Visible).ToArray();
            foreach (Control control in shown)
            {
                Assert.True(parent.ClientRectangle.Contains(control.Bounds), parent.Name + ": " + control.Name + " " + control.Bounds + " is not inside " + parent.ClientRectangle);
                Control over = shown.FirstOrDefault(other => other != control && other.Bounds.IntersectsWith(control.Bounds));
                Assert.True(over == null, parent.Name + ": " + control.Name + " " + control.Bounds + " lies over " + over?.Name + " " + over?.Bounds);
                if (control is GroupBox)
                {
                    Apart(control);
                }
            }
        }
    }
}
