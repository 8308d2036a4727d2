/*
 * Shows one band's results as a single table row of frequency, level, noise, SNR and a pass
 * picture. The constructor fixes the row's text and pass picture by the mandatory flag. SetData
 * then fills in or updates the values, and ClearData resets them. The EarSide and IsLastEntry
 * setters restyle the row, and a resize handler keeps the picture centred.
 */
using System;
using ZALNERO.Common.CommonTools;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.TEOAE.TECommon.Properties;

namespace ZALNERO.TEOAE.UI.TETestUI {
    public partial class BandSummaryItem : System.Windows.Forms.UserControl {
        /// <summary>
        /// Right gives blue text and Left gives red; any other value leaves the colour unchanged.
        /// </summary>
        public EarSide EarSide {
            set {
                if (value == EarSide.Right)
                    SetColor(Colors.Blue);
                if (value == EarSide.Left)
                    SetColor(Colors.Red);
            }
        }

        /// <summary>
        /// Rounds only the row's outer bottom corners (the frequency cell and the pass cell),
        /// presumably so the final row closes the list.
        /// </summary>
        public bool IsLastEntry {
            set {
                if (value) {
                    panelFrq.RoundCorners = Corners.BottomLeft;
                    panelPass.RoundCorners = Corners.BottomRight;
                } else {
                    panelFrq.RoundCorners = Corners.None;
                    panelPass.RoundCorners = Corners.None;
                }
            }
        }

        private readonly bool mandatory;

        public BandSummaryItem(string frq, bool mandatory) {
            this.mandatory = mandatory;

            // Must run before the label and picture assignments below, since those controls are
            // created here.
            InitializeComponent();

            labelFrequency.Text = frq;
            if (mandatory) {
                this.pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.TECommon.Properties.Resources.Check_p0_10x10;
                this.pictureBox1.Visible = true;
            }
            else {
                this.pictureBox1.BackgroundImage = global::ZALNERO.TEOAE.TECommon.Properties.Resources.Check_White_10x10;
                this.pictureBox1.Visible = false;
            }
            
            // Starts every row with the Left ear's red text.
            EarSide = EarSide.Left;
        }

        private void SetColor(System.Drawing.Color color) {
            labelFrequency.ForeColor = color;
            labelLevel.ForeColor = color;
            labelNoise.ForeColor = color;
            labelSNR.ForeColor = color;
        }

        public void SetData(double level, double noise, bool pass) {
            double levelData = Math.Round(level, 1);   // here it should be already rounded within test, but just in case
            double noiseData = Math.Round(noise, 1);
            // SNR is taken from the rounded values, e.g. level 12.34 and noise 3.26 become 12.3
            // and 3.3, giving SNR 9.0; a NaN in either input makes SNR NaN too.
            double snrData = Math.Round(levelData - noiseData, 1);

            labelLevel.Text = Double.IsNaN(levelData) ? "-" : levelData.ToFixedDecimalString(1);
            labelNoise.Text = Double.IsNaN(noiseData) ? "-" : noiseData.ToFixedDecimalString(1);
            labelSNR.Text = Double.IsNaN(snrData) ? "-" : snrData.ToFixedDecimalString(1);

            // Non-mandatory rows show the picture only on a pass; mandatory rows stay visible and
            // swap the image instead.
            if (!mandatory)
                pictureBox1.Visible = pass;
            else
            {
                pictureBox1.BackgroundImage = pass ? global::ZALNERO.TEOAE.TECommon.Properties.Resources.Check_p_10x10 : global::ZALNERO.TEOAE.TECommon.Properties.Resources.Check_p0_10x10;
            }
        }

        public void ClearData()
        {
            labelLevel.Text = "-";
            labelSNR.Text = "-";
            labelNoise.Text = "-";
            
            pictureBox1.BackgroundImage = mandatory ? global::ZALNERO.TEOAE.TECommon.Properties.Resources.Check_p0_10x10 : global::ZALNERO.TEOAE.TECommon.Properties.Resources.Check_White_10x10;
            pictureBox1.Visible = mandatory;
        }

        private void tableLayoutPanel1_Resize(object sender, EventArgs e)
        {
            // Integer halves centre the picture, e.g. a 40x20 panel with a 10x10 picture places it
            // at (15,5).
            pictureBox1.Location = new System.Drawing.Point(panelPass.Width / 2 - pictureBox1.Width / 2, panelPass.Height / 2 - pictureBox1.Height / 2);
        }
    }
}
