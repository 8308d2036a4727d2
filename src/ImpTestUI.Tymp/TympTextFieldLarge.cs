/*
 * Shows four measured values (volume, pressure, compliance or admittance, and gradient) in one of
 * two layouts: a wide table with full captions above separate value cells, and a compact table of
 * short caption, value and unit cells. SetSize picks which table is attached to the control, but
 * every setter writes to both tables, so switching size shows the current values. SetVolume,
 * HideComplianceAndGradient and ShowComplianceAndGradient re-post themselves to the UI thread when
 * called from another thread. The hiddenControls flag links Hide and Show, and every compliance or
 * gradient setter calls Show, so new data for those rows makes them visible again.
 */
using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ImpCommon.Properties;

namespace ImpTestUI.Tymp {
    public partial class TympTextFieldLarge : IaUserControl {
        #region Methods.

        #region Constructors.

        /// <summary>
        /// Construtor básico.
        /// </summary>
        public TympTextFieldLarge() {
            // InitializeComponent creates every label and both tables, so it must run before any
            // of the lines below touch them.
            this.InitializeComponent();

            // Wide-layout captions join the full name with a unit in parentheses; SetGradientUnit
            // and SetComplianceUnit later replace the gradient and compliance captions.
            this.labelVolume.Text = Resources.StringVolume + " (" + Resources.StringMl + ") ";
            this.labelGradient.Text = Resources.StringGradient + " (" + Resources.StringMl + ") ";
            this.labelCompliance.Text = Resources.StringCompliance + " (" + Resources.StringMl + ") ";
            this.labelPressure.Text = Resources.StringPressure + " (" + Resources.StringDapa + ") ";

            // Short captions are used only by the compact table.
            this.labelComplianceS.Text = Resources.StringComplianceShort;
            this.labelGradientS.Text = Resources.StringGradientShort;
            this.labelPressureS.Text = Resources.StringPressureShort;
            this.labelVolumeS.Text = Resources.StringVolumeShort;

            // The leading space keeps the unit apart from the value cell beside it.
            this.labelVolumeUnit.Text = " " + Resources.StringMl;
            this.labelGradientUnit.Text = " " + Resources.StringMl;
            this.labelComplianceUnit.Text = " " + Resources.StringMl;
            this.labelPressureUnit.Text = " " + Resources.StringDapa;

            // The wide table docks to the top and the compact table fills the control, but only
            // one of them is attached at a time.
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            // Large removes both tables and adds back only the wide one, so the compact table
            // starts detached.
            this.SetSize(TitanControlSize.Large);
        }

        #endregion Constructors

        /// <summary>
        /// Sets the ear side (OE = Azul, OD = Vermelho)
        /// </summary>
        /// <param name="earSide">The ear side.</param>
        public void SetEarSide(ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide earSide) {
            //  lado esquerdo
            if(earSide == ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left) {
                // Only value labels in both layouts are recoloured; caption and unit labels keep
                // their designer colours.
                this.labelVolumeValue.ForeColor = Colors.Blue;
                this.labelPressureValue.ForeColor = Colors.Blue;
                this.labelComplianceValue.ForeColor = Colors.Blue;
                this.labelGradientValue.ForeColor = Colors.Blue;

                this.labelVolumeValueS.ForeColor = Colors.Blue;
                this.labelPressureValueS.ForeColor = Colors.Blue;
                this.labelGradientValueS.ForeColor = Colors.Blue;
                this.labelComplianceValueS.ForeColor = Colors.Blue;
            }
            //  lado direito
            else {
                // Every ear side other than Left takes this branch.
                this.labelVolumeValue.ForeColor = Colors.Red;
                this.labelPressureValue.ForeColor = Colors.Red;
                this.labelComplianceValue.ForeColor = Colors.Red;
                this.labelGradientValue.ForeColor = Colors.Red;

                this.labelVolumeValueS.ForeColor = Colors.Red;
                this.labelPressureValueS.ForeColor = Colors.Red;
                this.labelGradientValueS.ForeColor = Colors.Red;
                this.labelComplianceValueS.ForeColor = Colors.Red;
            }
        }

        /// <summary>
        /// Sets the volume.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetVolume(double value, bool isvalid, int invaliddecimals) {

            // Off the UI thread, the call is re-posted with the same arguments and this call
            // returns; BeginInvoke does not wait, so the text is not yet updated on return.
            if(this.labelVolumeValueS.InvokeRequired) {

                this.labelVolumeValueS.BeginInvoke((MethodInvoker)delegate() { this.SetVolume(value, isvalid, invaliddecimals); });
                return;
            }

            // For example, invaliddecimals 1 gives "F1", so 1.26 is shown as ">1.3".
            string InvalidDecimalFormat = "F" + invaliddecimals.ToString();
            string NewText = "";

            // Trace: 1.234 valid gives "1.23". NaN fails every test, including the last one,
            // because NaN <= 0.0001 is false, so NaN leaves the text empty.
            if((!double.IsNaN(value)) && value > 0) {
                NewText = value.ToString("0.00", CultureInfo.InvariantCulture);
            }

            if((!isvalid) && (!double.IsNaN(value)) && value > 0) {
                NewText = ">" + value.ToString(InvalidDecimalFormat, CultureInfo.InvariantCulture);
            }

            // This test runs last, so it overrides both earlier results: 0.00005 first becomes
            // "0.00" and then "-", and zero or negative values give "-".
            if(value <= 0.0001) {
                NewText = "-";
            }

            this.labelVolumeValue.Text = NewText + " ";
            this.labelVolumeValueS.Text = NewText + " ";

            // An invalid reading clears the other three values with "-" in both layouts, whatever
            // the volume was.
            if(!isvalid) {
                this.labelComplianceValue.Text = "-";
                this.labelGradientValue.Text = "-";
                this.labelPressureValue.Text = "-";

                this.labelComplianceValueS.Text = "-";
                this.labelGradientValueS.Text = "-";
                this.labelPressureValueS.Text = "-";
            }
        }

        /// <summary>
        /// Sets the compliance.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetCompliance(string text) {
            // Both layouts get the same text. Show is then called so that a new compliance value
            // shows the rows again if they were hidden.
            this.labelComplianceValueS.TryInvoke(c => c.Text = text);
            this.labelComplianceValue.TryInvoke(c => c.Text = text);

            this.ShowComplianceAndGradient();
        }

        /// <summary>
        /// Sets the gradient.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetGradient(string text) {
            this.labelGradientValue.TryInvoke(c => c.Text = text);
            this.labelGradientValueS.TryInvoke(c => c.Text = text);

            this.ShowComplianceAndGradient();
        }

        /// <summary>
        /// Sets the pressure.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetPressure(string text) {
            // Pressure cells stay visible when the other rows are hidden, so this setter does not
            // call ShowComplianceAndGradient.
            this.labelPressureValue.TryInvoke(c => c.Text = text);
            this.labelPressureValueS.TryInvoke(c => c.Text = text);
        }

        /// <summary>
        /// Sets the gradient unit.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetGradientUnit(string text) {
            //  exibição e métrica
            if(text != "") {
                // A non-empty unit is shown in parentheses after the caption; an empty string
                // leaves the plain caption.
                this.labelGradient.Text = Resources.StringGradient + " (" + text + ") ";
            }
            //  apenas exibição
            else {
                this.labelGradient.Text = Resources.StringGradient;
            }

            // The text is stored as given, without the leading space the constructor adds.
            this.labelGradientUnit.Text = text;
            this.ShowComplianceAndGradient();
        }

        /// <summary>
        /// Sets the compliance unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="viewTerm">The view term.</param>
        public void SetComplianceUnit(string unit, TympViewTerm viewTerm) {
            //  Compliance
            if(viewTerm == TympViewTerm.Compliance) {
                //  exibição e métrica
                this.labelCompliance.Text = Resources.StringCompliance + " (" + unit + ") ";
                // Any view term other than Compliance is shown with the admittance captions. The
                // unit text is used in both cases.
                this.labelComplianceS.Text = Resources.StringComplianceShort;
            }
            //  Admittance
            else {
                //  exibição e métrica
                this.labelCompliance.Text = Resources.StringAdmittance + " (" + unit + ") ";
                this.labelComplianceS.Text = Resources.StringAdmittanceShort;
            }

            // The compact unit cell holds the bare unit.
            this.labelComplianceUnit.Text = unit;
            this.ShowComplianceAndGradient();
        }

        /// <summary>
        /// Hides the compliance gradient.
        /// </summary>
        public void HideComplianceAndGradient() {
            // Passes itself to BeginInvoke and returns, so the hide happens later on the UI
            // thread.
            if(this.labelCompliance.InvokeRequired) {
                this.labelCompliance.BeginInvoke((MethodInvoker)this.HideComplianceAndGradient);
                return;
            }

            // With the compliance and gradient cells gone, only the first row is left. Volume and
            // pressure then get top and bottom corners rounded so that the remaining row is closed
            // off on its own.
            this.labelCompliance.Hide();
            this.labelComplianceValue.Hide();
            this.labelGradient.Hide();
            this.labelGradientValue.Hide();
            this.labelPressureValue.RoundCorners = Corners.TopRight | Corners.BottomRight;
            this.labelVolume.RoundCorners = Corners.TopLeft | Corners.BottomLeft;

            this.labelComplianceS.Hide();
            this.labelComplianceValueS.Hide();
            this.labelComplianceUnit.Hide();
            this.labelGradientS.Hide();
            this.labelGradientValueS.Hide();
            this.labelGradientUnit.Hide();
            this.labelPressureUnit.RoundCorners = Corners.TopRight | Corners.BottomRight;
            this.labelVolumeS.RoundCorners = Corners.TopLeft | Corners.BottomLeft;

            // Show checks this flag and does nothing unless a hide has run.
            this.hiddenControls = true;
        }

        /// <summary>
        /// Shows the compliance gradient.
        /// </summary>
        public void ShowComplianceAndGradient() {
            if(this.labelCompliance.InvokeRequired) {
                this.labelCompliance.BeginInvoke((MethodInvoker)this.ShowComplianceAndGradient);
                return;
            }

            // Setters call this method often, so the early return skips the work and leaves the
            // corners alone when nothing is hidden.
            if(!this.hiddenControls) {
                return;
            }

            this.hiddenControls = false;

            this.labelCompliance.Show();
            this.labelComplianceValue.Show();
            this.labelGradient.Show();
            this.labelGradientValue.Show();
            // The rows below now carry the bottom corners again, so the first row goes back to its
            // single top corner.
            this.labelPressureValue.RoundCorners = Corners.TopRight;
            this.labelVolume.RoundCorners = Corners.TopLeft;

            this.labelComplianceS.Show();
            this.labelComplianceValueS.Show();
            this.labelComplianceUnit.Show();
            this.labelGradientS.Show();
            this.labelGradientValueS.Show();
            this.labelGradientUnit.Show();
            this.labelPressureUnit.RoundCorners = Corners.TopRight;
            this.labelVolumeS.RoundCorners = Corners.TopLeft;
        }

        /// <summary>
        /// Sets the size.
        /// </summary>
        /// <param name="size">The size.</param>
        public void SetSize(TitanControlSize size) {
            // Removing both tables first means at most one is attached afterwards. A size other
            // than Large or Medium leaves neither table attached and keeps the current Size.
            this.Controls.Remove(this.tableLayoutPanel1);
            this.Controls.Remove(this.tableLayoutPanel2);

            switch(size) {
                case TitanControlSize.Large:
                    // The size is in pixels: 450×63 for the wide table and 300×30 for the compact
                    // one.
                    this.Size = new System.Drawing.Size(450, 63);
                    this.Controls.Add(this.tableLayoutPanel1);
                    break;

                case TitanControlSize.Medium:
                    this.Size = new System.Drawing.Size(300, 30);
                    this.Controls.Add(this.tableLayoutPanel2);
                    break;
            }
        }
        #endregion Methods
    }
}
