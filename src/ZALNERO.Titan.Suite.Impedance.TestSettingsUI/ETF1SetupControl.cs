/*
 * Edits one ETF1Settings object through a settings panel. The constructor copies the stored values
 * into scroll bars, a combo box, a check box and a text box, and Save writes them back only after
 * a change has been recorded. Every change handler goes through PropertyChanged, which raises
 * TestPropertyChangedEvent and sets the dirty flag, but only after the constructor has finished
 * filling the controls. Start and stop pressures are snapped to steps of 25 for their labels and
 * on save, and the normative volume bars hold tenths. The paired normative min and max bars push
 * each other, so after any change min is not above max.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Implements SetupFormInterface: a host can poll ControlChanged, check IsValid, call Save to
    /// copy control values into the settings object, listen to NameChanged, and lock the panel with
    /// SetReadOnly.
    /// </summary>
    public class ETF1SetupControl : IaUserControl, SetupFormInterface
    {
        public event EventHandler TestPropertyChangedEvent;
        /// <summary>
        /// Holds the settings passed to the constructor, cast to ETF1Settings; Save writes into
        /// this same object rather than returning a new one.
        /// </summary>
        private readonly ETF1Settings etf1Settings;
        /// <summary>
        /// False while the constructor fills the controls, so handlers fired by those assignments
        /// do not mark the settings as changed; a readonly field may still be set in the
        /// constructor.
        /// </summary>
        private readonly bool doneInitializing = false;
        /// <summary>
        /// Set by PropertyChanged and never cleared in this class, so it stays true after Save;
        /// Save does nothing while it is false.
        /// </summary>
        private bool settingsChanged;
        /// <summary>
        /// Step for start and stop pressure, matching the SmallChange of 25 given to those scroll
        /// bars.
        /// </summary>
        private const int Scrollround = 25;

        private System.ComponentModel.IContainer components = null;
        private ZALNERO.Common.UI.Label label6;
        private ZALNERO.Common.UI.Label label5;
        private ZALNERO.Common.UI.Label label4;
        private ZALNERO.Common.UI.Button secondInstructionButton;
        private ZALNERO.Common.UI.Label label3;
        private ZALNERO.Common.UI.Button firstInstructionButton;
        private ZALNERO.Common.UI.Label label1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private ZALNERO.Common.UI.ComboBox pumpSpeedcomboBox;
        private ZALNERO.Common.UI.Label pumpSpeedLabel;
        private ZALNERO.Common.UI.SetupScrollBar stopPressureScrollBar;
        private ZALNERO.Common.UI.Label stopPressureLabel;
        private ZALNERO.Common.UI.SetupScrollBar startPressureScrollBar;
        private ZALNERO.Common.UI.Label startPressureLabel;
        private ZALNERO.Common.UI.Label label2;
        private ZALNERO.Common.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.Common.UI.TextBox nameOfSelectedTestTextBox;
        private ZALNERO.Common.UI.GroupBox groupBox3;
        private ZALNERO.Common.UI.GroupBox groupBox2;
        private ZALNERO.Common.UI.CheckBox checkBoxNormativeBoxVisable;
        private ZALNERO.Common.UI.SetupScrollBar setupScrollBarNormativeMaxVolume;
        private ZALNERO.Common.UI.SetupScrollBar setupScrollBarNormativeMinVolume;
        private ZALNERO.Common.UI.SetupScrollBar setupScrollBarNormativeMaxPressure;
        private ZALNERO.Common.UI.SetupScrollBar setupScrollBarNormativeMinPressure;
        private ZALNERO.Common.UI.Label labelNormativeMaxVolume;
        private ZALNERO.Common.UI.Label labelNormativeMinVolume;
        private ZALNERO.Common.UI.Label labelNormativeMinPressure;
        private ZALNERO.Common.UI.Label labelNormativeMaxPressure;

        /// <summary>
        /// Every edit passes through here: it raises TestPropertyChangedEvent with null event args
        /// and sets the dirty flag, both only after construction is done.
        /// </summary>
        private void PropertyChanged()
        {
            if (!doneInitializing) return;
            if (TestPropertyChangedEvent != null) TestPropertyChangedEvent(this, null);
            settingsChanged = true;
        }

        /// <summary>
        /// Order matters: the controls must exist before they are filled, the combo box needs its
        /// text list before SelectedItem can match a speed, and doneInitializing becomes true only
        /// after SetupUserInterface, so its programmatic changes are not reported as edits. The
        /// cast throws InvalidCastException for any other TestSettings type.
        /// </summary>
        public ETF1SetupControl(TestSettings testSettings)
        {
            InitializeComponent();

            etf1Settings = (ETF1Settings)testSettings;
            // Setting Text raises TextChanged, but PropertyChanged ignores it because
            // doneInitializing is still false.
            nameOfSelectedTestTextBox.Text = etf1Settings.TestName;
            pumpSpeedcomboBox.DataSource = PumpSpeedDictionary.GetPumpSpeedTextList();

            SetupUserInterface();
            doneInitializing = true;
            // Runs after doneInitializing is set, but it only changes captions, which fires none
            // of the wired handlers.
            UpdateResources();
        }

        /// <summary>
        /// Overrides the designer captions with resource strings. The pressure and normative labels
        /// are left out because SetupUserInterface and the ValueChanged handlers build them from
        /// current values.
        /// </summary>
        private void UpdateResources()
        {
            label2.Text = ImpCommon.Properties.Resources.String_SetupTestName;
            groupBox3.Text = ImpCommon.Properties.Resources.StringETFSetupTestSequence;
            label1.Text = ImpCommon.Properties.Resources.StringETF1SetupFirstSweep;
            label3.Text = SuiteCommon.SuiteResources.Properties.Resources.StringPause;
            label5.Text = ImpCommon.Properties.Resources.StringETF1SetupSecondSweep;
            label4.Text = SuiteCommon.SuiteResources.Properties.Resources.StringPause;
            label6.Text = ImpCommon.Properties.Resources.StringETF1SetupThrirdSweep;
            firstInstructionButton.Text = ImpCommon.Properties.Resources.StringInstruction;
            secondInstructionButton.Text = ImpCommon.Properties.Resources.StringInstruction;
            groupBox2.Text = ImpCommon.Properties.Resources.StringETF1SetupParameters;
            pumpSpeedLabel.Text = ImpCommon.Properties.Resources.StringPumpSpeed;
            checkBoxNormativeBoxVisable.Text = ImpCommon.Properties.Resources.StringShowNormData;
        }

        /// <summary>
        /// Rounds a positive value to the nearest multiple, with values up to rounded + rounding/2
        /// (integer division) going down. For 137 and 25: remainder 12, rounded 125, half 137; 137
        /// &gt; 137 is false, so 125, while 138 gives 150. C# % keeps the sign of value, so a
        /// negative value is truncated toward zero: -420 gives remainder -20, rounded -400, half
        /// -388, result -400. A rounding of 0 throws DivideByZeroException.
        /// </summary>
        private int round(int value, int rounding)
        {
            int remainder = value % rounding;
            int rounded = value - remainder;
            int roundedhigher = rounded + rounding;
            float half = rounded + (rounding / 2);

            if (value > half)
            {
                return roundedhigher;
            }
            else
            {
                return rounded;
            }
        }

        /// <summary>
        /// Only mouse clicks with a button other than the left are dropped; keyboard activation
        /// arrives as plain EventArgs and passes the exact type check. PropertyChanged runs after
        /// the dialog closes no matter what the user did in it.
        /// </summary>
        private void firstInstructionButton_Click(object sender, EventArgs e)
        {
            if (e != null && (e.GetType() == typeof(MouseEventArgs)) && (((MouseEventArgs)e).Button != MouseButtons.Left))
            {
                // Ignorera Rightclick                                     
                return;
            }

            PauseDialog dialog = new PauseDialog(etf1Settings.PauseSettingsInstruction1);
            dialog.ShowDialog();
            PropertyChanged();
        }

        /// <summary>
        /// Same filter and flow as firstInstructionButton_Click, but for the second pause
        /// instruction settings.
        /// </summary>
        private void secondInstructionButton_Click(object sender, EventArgs e)
        {
            if (e != null && (e.GetType() == typeof(MouseEventArgs)) && (((MouseEventArgs)e).Button != MouseButtons.Left))
            {
                // Ignorera Rightclick                                     
                return;
            }

            PauseDialog dialog = new PauseDialog(etf1Settings.PauseSettingsInstruction2);
            dialog.ShowDialog();
            PropertyChanged();
        }

        /// <summary>
        /// Copies etf1Settings into the controls. Each assignment may fire its handler, which
        /// updates labels and the paired normative bar, while PropertyChanged stays silent.
        /// </summary>
        private void SetupUserInterface()
        {
            startPressureScrollBar.Value = etf1Settings.StartPressure;
            stopPressureScrollBar.Value = etf1Settings.StopPressure;
            pumpSpeedcomboBox.SelectedItem = PumpSpeedDictionary.GetPumpSpeedText(etf1Settings.PumpSpeed);

            // The labels are set explicitly so they are filled even if the assignments above
            // raised no ValueChanged.
            startPressureLabel.Text = ImpCommon.Properties.Resources.startPressure + " = " + startPressureScrollBar.Value.ToString() + " " + ImpCommon.Properties.Resources.StringDapa;
            stopPressureLabel.Text = ImpCommon.Properties.Resources.stopPressure + " = " + stopPressureScrollBar.Value.ToString() + " " + ImpCommon.Properties.Resources.StringDapa;

            //Normative data box
            checkBoxNormativeBoxVisable.Checked = etf1Settings.NormativeBoxVisable;
            // Min is assigned before max. If the stored min exceeds the max bar's current value,
            // the min handler lifts max, and the next line then sets max to its stored value. With
            // defaults of -400, a stored min of -200 and a max of 100: max is lifted to -200, then
            // set to 100.
            setupScrollBarNormativeMinPressure.Value = etf1Settings.NormativeBoxMinPRessure;
            setupScrollBarNormativeMaxPressure.Value = etf1Settings.NormativeBoxMaxPressure;
            // Volumes are held as tenths on the bars; the int cast truncates, so 2.55 becomes 25
            // and reads back as 2.5.
            setupScrollBarNormativeMinVolume.Value = (int)(etf1Settings.NormativeBoxMinVolume * 10);
            setupScrollBarNormativeMaxVolume.Value = (int)(etf1Settings.NormativeBoxMaxVolume * 10);

            labelNormativeMinPressure.Text = ImpCommon.Properties.Resources.NormativeBoxMinPressure + " = " + etf1Settings.NormativeBoxMinPRessure.ToString() + " " + ImpCommon.Properties.Resources.StringDapa;
            labelNormativeMaxPressure.Text = ImpCommon.Properties.Resources.NormativeBoxMaxPressure + " = " + etf1Settings.NormativeBoxMaxPressure.ToString() + " " + ImpCommon.Properties.Resources.StringDapa;
            // These labels format with the current culture, while the volume handlers use the
            // invariant culture.
            labelNormativeMinVolume.Text = ImpCommon.Properties.Resources.NormativeBoxMinVolume + " = " + etf1Settings.NormativeBoxMinVolume.ToString() + " " + ImpCommon.Properties.Resources.Ml;
            labelNormativeMaxVolume.Text = ImpCommon.Properties.Resources.NormativeBoxMaxVolume + " = " + etf1Settings.NormativeBoxMaxVolume.ToString() + " " + ImpCommon.Properties.Resources.Ml;
        }

        /// <summary>
        /// The label shows the value snapped to Scrollround, but the bar keeps its raw Value. Save
        /// applies the same rounding, so the stored number matches the label. Refresh repaints the
        /// control and its children at once.
        /// </summary>
        private void startPressureScrollBar_ValueChanged(object sender, EventArgs e)
        {
            int rounded = round(startPressureScrollBar.Value, Scrollround);
            startPressureLabel.Text = ImpCommon.Properties.Resources.startPressure + " = " +
                                       rounded.ToString() + " " + ImpCommon.Properties.Resources.StringDapa;
            PropertyChanged();

            this.Refresh();
        }

        /// <summary>
        /// Same as the start handler, without the forced repaint.
        /// </summary>
        private void stopPressureScrollBar_ValueChanged(object sender, EventArgs e)
        {
            int rounded = round(stopPressureScrollBar.Value, Scrollround);
            stopPressureLabel.Text = ImpCommon.Properties.Resources.stopPressure + " = " +
                                       rounded.ToString() + " " + ImpCommon.Properties.Resources.StringDapa;
            PropertyChanged();
        }

        /// <summary>
        /// NameChanged fires on every text change, even before construction finishes; the name
        /// reaches the settings only in Save.
        /// </summary>
        private void NameOfTestTextBox_TextChanged(object sender, EventArgs e)
        {
            PropertyChanged();
            if (NameChanged != null) NameChanged(nameOfSelectedTestTextBox.Text);
        }

        private void pumpSpeedcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        #region SetupFormInterface Members

        /// <summary>
        /// Performs no checks, so it always returns true.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        public bool ControlChanged()
        {
            return settingsChanged;
        }

        /// <summary>
        /// Returns false and writes nothing if no change was recorded. Start and stop pressures are
        /// saved rounded to 25, normative pressures raw, and volumes as bar value / 10.0, so 25
        /// becomes 2.5. A pump speed item must be selected, because SelectedItem.ToString() throws
        /// on null.
        /// </summary>
        public bool Save()
        {
            if (!settingsChanged) return false;
            etf1Settings.TestName = nameOfSelectedTestTextBox.Text;
            etf1Settings.PumpSpeed = PumpSpeedDictionary.GetPumpSpeedEnum(pumpSpeedcomboBox.SelectedItem.ToString());
            etf1Settings.StartPressure = round(startPressureScrollBar.Value, Scrollround);
            etf1Settings.StopPressure = round(stopPressureScrollBar.Value, Scrollround);

            //Normative data box
            etf1Settings.NormativeBoxVisable = checkBoxNormativeBoxVisable.Checked;
            etf1Settings.NormativeBoxMinPRessure = setupScrollBarNormativeMinPressure.Value;
            etf1Settings.NormativeBoxMaxPressure = setupScrollBarNormativeMaxPressure.Value;
            etf1Settings.NormativeBoxMinVolume = (double)setupScrollBarNormativeMinVolume.Value / 10;
            etf1Settings.NormativeBoxMaxVolume = (double)setupScrollBarNormativeMaxVolume.Value / 10;

            return true;
        }

        /// <summary>
        /// Disabling a WinForms control also disables its child controls, so every input here is
        /// locked.
        /// </summary>
        public void SetReadOnly(bool isReadOnly)
        {
            Enabled = !isReadOnly;
        }
        #endregion

        #region SetupFormInterface Members


        /// <summary>
        /// Raised with the current name text each time the name box changes.
        /// </summary>
        public event NameChangedDelegate NameChanged;

        #endregion

        /// <summary>
        /// Raising min above max drags max up to it. The max handler then finds min equal to max
        /// and changes nothing, so the two handlers cannot loop. For example, min -100 with max
        /// -200 sets max to -100.
        /// </summary>
        private void setupScrollBarNormativeMinPressure_ValueChanged(object sender, EventArgs e)
        {
            labelNormativeMinPressure.Text = ImpCommon.Properties.Resources.NormativeBoxMinPressure + " = " + setupScrollBarNormativeMinPressure.Value.ToString() + " " + ImpCommon.Properties.Resources.StringDapa;
            if (setupScrollBarNormativeMinPressure.Value > setupScrollBarNormativeMaxPressure.Value)
            {
                setupScrollBarNormativeMaxPressure.Value = setupScrollBarNormativeMinPressure.Value;
            }
            PropertyChanged();
        }

        /// <summary>
        /// Mirror of the min handler: lowering max below min pulls min down to the same value.
        /// </summary>
        private void setupScrollBarNormativeMaxPressure_ValueChanged(object sender, EventArgs e)
        {
            labelNormativeMaxPressure.Text = ImpCommon.Properties.Resources.NormativeBoxMaxPressure + " = " + setupScrollBarNormativeMaxPressure.Value.ToString() + " " + ImpCommon.Properties.Resources.StringDapa;
            if (setupScrollBarNormativeMinPressure.Value > setupScrollBarNormativeMaxPressure.Value)
            {
                setupScrollBarNormativeMinPressure.Value = setupScrollBarNormativeMaxPressure.Value;
            }
            PropertyChanged();
        }

        /// <summary>
        /// Bar values are tenths, so 7 is shown as 0.7; the invariant culture keeps a decimal point
        /// regardless of locale.
        /// </summary>
        private void setupScrollBarNormativeMinVolume_ValueChanged(object sender, EventArgs e)
        {
            labelNormativeMinVolume.Text = ImpCommon.Properties.Resources.NormativeBoxMinVolume + " = " + (setupScrollBarNormativeMinVolume.Value / 10.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + ImpCommon.Properties.Resources.Ml;
            if (setupScrollBarNormativeMinVolume.Value > setupScrollBarNormativeMaxVolume.Value)
            {
                setupScrollBarNormativeMaxVolume.Value = setupScrollBarNormativeMinVolume.Value;
            }
            PropertyChanged();
        }

        /// <summary>
        /// Mirror of the min volume handler: lowering max below min pulls min down to it.
        /// </summary>
        private void setupScrollBarNormativeMaxVolume_ValueChanged(object sender, EventArgs e)
        {
            labelNormativeMaxVolume.Text = ImpCommon.Properties.Resources.NormativeBoxMaxVolume + " = " + ((double)setupScrollBarNormativeMaxVolume.Value / 10).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + ImpCommon.Properties.Resources.Ml;
            if (setupScrollBarNormativeMinVolume.Value > setupScrollBarNormativeMaxVolume.Value)
            {
                setupScrollBarNormativeMinVolume.Value = setupScrollBarNormativeMaxVolume.Value;
            }
            PropertyChanged();
        }

        /// <summary>
        /// Enables or disables the four normative labels and bars with the check box; their values
        /// are still saved either way.
        /// </summary>
        private void checkBoxNormativeBoxVisable_CheckedChanged(object sender, EventArgs e)
        {
            bool selected = checkBoxNormativeBoxVisable.Checked;

            labelNormativeMinPressure.Enabled = selected;
            labelNormativeMaxPressure.Enabled = selected;
            labelNormativeMinVolume.Enabled = selected;
            labelNormativeMaxVolume.Enabled = selected;
            setupScrollBarNormativeMinPressure.Enabled = selected;
            setupScrollBarNormativeMaxPressure.Enabled = selected;
            setupScrollBarNormativeMinVolume.Enabled = selected;
            setupScrollBarNormativeMaxVolume.Enabled = selected;

            PropertyChanged();
        }

        /// <summary>
        /// Releases the components container when disposing, then disposes the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Pressure bars span -600 to 300 with a small step of 25, and the normative volume bars
        /// have a Maximum of 50, which is 5.0 in tenths. All change and click handlers are attached
        /// here, before the constructor assigns any values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ETF1SetupControl));
            this.tableLayoutPanel1 = new ZALNERO.Common.UI.TableLayoutPanel();
            this.groupBox2 = new ZALNERO.Common.UI.GroupBox();
            this.checkBoxNormativeBoxVisable = new ZALNERO.Common.UI.CheckBox();
            this.setupScrollBarNormativeMaxVolume = new ZALNERO.Common.UI.SetupScrollBar();
            this.pumpSpeedcomboBox = new ZALNERO.Common.UI.ComboBox();
            this.setupScrollBarNormativeMinVolume = new ZALNERO.Common.UI.SetupScrollBar();
            this.startPressureScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.setupScrollBarNormativeMaxPressure = new ZALNERO.Common.UI.SetupScrollBar();
            this.pumpSpeedLabel = new ZALNERO.Common.UI.Label();
            this.setupScrollBarNormativeMinPressure = new ZALNERO.Common.UI.SetupScrollBar();
            this.startPressureLabel = new ZALNERO.Common.UI.Label();
            this.stopPressureScrollBar = new ZALNERO.Common.UI.SetupScrollBar();
            this.labelNormativeMaxVolume = new ZALNERO.Common.UI.Label();
            this.stopPressureLabel = new ZALNERO.Common.UI.Label();
            this.labelNormativeMinVolume = new ZALNERO.Common.UI.Label();
            this.labelNormativeMinPressure = new ZALNERO.Common.UI.Label();
            this.labelNormativeMaxPressure = new ZALNERO.Common.UI.Label();
            this.groupBox3 = new ZALNERO.Common.UI.GroupBox();
            this.label6 = new ZALNERO.Common.UI.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label5 = new ZALNERO.Common.UI.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.label4 = new ZALNERO.Common.UI.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.secondInstructionButton = new ZALNERO.Common.UI.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new ZALNERO.Common.UI.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.firstInstructionButton = new ZALNERO.Common.UI.Button();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.label1 = new ZALNERO.Common.UI.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.nameOfSelectedTestTextBox = new ZALNERO.Common.UI.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nameOfSelectedTestTextBox, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.checkBoxNormativeBoxVisable);
            this.groupBox2.Controls.Add(this.setupScrollBarNormativeMaxVolume);
            this.groupBox2.Controls.Add(this.pumpSpeedcomboBox);
            this.groupBox2.Controls.Add(this.setupScrollBarNormativeMinVolume);
            this.groupBox2.Controls.Add(this.startPressureScrollBar);
            this.groupBox2.Controls.Add(this.setupScrollBarNormativeMaxPressure);
            this.groupBox2.Controls.Add(this.pumpSpeedLabel);
            this.groupBox2.Controls.Add(this.setupScrollBarNormativeMinPressure);
            this.groupBox2.Controls.Add(this.startPressureLabel);
            this.groupBox2.Controls.Add(this.stopPressureScrollBar);
            this.groupBox2.Controls.Add(this.labelNormativeMaxVolume);
            this.groupBox2.Controls.Add(this.stopPressureLabel);
            this.groupBox2.Controls.Add(this.labelNormativeMinVolume);
            this.groupBox2.Controls.Add(this.labelNormativeMinPressure);
            this.groupBox2.Controls.Add(this.labelNormativeMaxPressure);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkBoxNormativeBoxVisable
            // 
            resources.ApplyResources(this.checkBoxNormativeBoxVisable, "checkBoxNormativeBoxVisable");
            this.checkBoxNormativeBoxVisable.ForeColor = System.Drawing.Color.White;
            this.checkBoxNormativeBoxVisable.Name = "checkBoxNormativeBoxVisable";
            this.checkBoxNormativeBoxVisable.UseVisualStyleBackColor = true;
            this.checkBoxNormativeBoxVisable.CheckedChanged += new System.EventHandler(this.checkBoxNormativeBoxVisable_CheckedChanged);
            // 
            // setupScrollBarNormativeMaxVolume
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMaxVolume, "setupScrollBarNormativeMaxVolume");
            this.setupScrollBarNormativeMaxVolume.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMaxVolume.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMaxVolume.Maximum = 50;
            this.setupScrollBarNormativeMaxVolume.Name = "setupScrollBarNormativeMaxVolume";
            this.setupScrollBarNormativeMaxVolume.TabStop = true;
            this.setupScrollBarNormativeMaxVolume.Value = 25;
            this.setupScrollBarNormativeMaxVolume.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMaxVolume_ValueChanged);
            // 
            // pumpSpeedcomboBox
            // 
            this.pumpSpeedcomboBox.BackColor = System.Drawing.Color.Transparent;
            this.pumpSpeedcomboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.pumpSpeedcomboBox, "pumpSpeedcomboBox");
            this.pumpSpeedcomboBox.Items.AddRange(new object[] {
            resources.GetString("pumpSpeedcomboBox.Items")});
            this.pumpSpeedcomboBox.Name = "pumpSpeedcomboBox";
            this.pumpSpeedcomboBox.SelectedIndexChanged += new System.EventHandler(this.pumpSpeedcomboBox_SelectedIndexChanged);
            // 
            // setupScrollBarNormativeMinVolume
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMinVolume, "setupScrollBarNormativeMinVolume");
            this.setupScrollBarNormativeMinVolume.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMinVolume.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMinVolume.Maximum = 50;
            this.setupScrollBarNormativeMinVolume.Name = "setupScrollBarNormativeMinVolume";
            this.setupScrollBarNormativeMinVolume.TabStop = true;
            this.setupScrollBarNormativeMinVolume.Value = 5;
            this.setupScrollBarNormativeMinVolume.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMinVolume_ValueChanged);
            // 
            // startPressureScrollBar
            // 
            this.startPressureScrollBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.startPressureScrollBar, "startPressureScrollBar");
            this.startPressureScrollBar.ForeColor = System.Drawing.Color.White;
            this.startPressureScrollBar.LargeChange = 50;
            this.startPressureScrollBar.Maximum = 300;
            this.startPressureScrollBar.Minimum = -600;
            this.startPressureScrollBar.Name = "startPressureScrollBar";
            this.startPressureScrollBar.SmallChange = 25;
            this.startPressureScrollBar.TabStop = true;
            this.startPressureScrollBar.Value = -400;
            this.startPressureScrollBar.ValueChanged += new System.EventHandler(this.startPressureScrollBar_ValueChanged);
            // 
            // setupScrollBarNormativeMaxPressure
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMaxPressure, "setupScrollBarNormativeMaxPressure");
            this.setupScrollBarNormativeMaxPressure.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMaxPressure.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMaxPressure.LargeChange = 25;
            this.setupScrollBarNormativeMaxPressure.Maximum = 300;
            this.setupScrollBarNormativeMaxPressure.Minimum = -600;
            this.setupScrollBarNormativeMaxPressure.Name = "setupScrollBarNormativeMaxPressure";
            this.setupScrollBarNormativeMaxPressure.SmallChange = 25;
            this.setupScrollBarNormativeMaxPressure.TabStop = true;
            this.setupScrollBarNormativeMaxPressure.Value = -400;
            this.setupScrollBarNormativeMaxPressure.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMaxPressure_ValueChanged);
            // 
            // pumpSpeedLabel
            // 
            resources.ApplyResources(this.pumpSpeedLabel, "pumpSpeedLabel");
            this.pumpSpeedLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.pumpSpeedLabel.BorderWidth = 1F;
            this.pumpSpeedLabel.Name = "pumpSpeedLabel";
            this.pumpSpeedLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.pumpSpeedLabel.SubIndicatorItem01 = true;
            this.pumpSpeedLabel.SubText = "";
            this.pumpSpeedLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // setupScrollBarNormativeMinPressure
            // 
            resources.ApplyResources(this.setupScrollBarNormativeMinPressure, "setupScrollBarNormativeMinPressure");
            this.setupScrollBarNormativeMinPressure.BackColor = System.Drawing.Color.Transparent;
            this.setupScrollBarNormativeMinPressure.ForeColor = System.Drawing.Color.White;
            this.setupScrollBarNormativeMinPressure.LargeChange = 25;
            this.setupScrollBarNormativeMinPressure.Maximum = 300;
            this.setupScrollBarNormativeMinPressure.Minimum = -600;
            this.setupScrollBarNormativeMinPressure.Name = "setupScrollBarNormativeMinPressure";
            this.setupScrollBarNormativeMinPressure.SmallChange = 25;
            this.setupScrollBarNormativeMinPressure.TabStop = true;
            this.setupScrollBarNormativeMinPressure.Value = -400;
            this.setupScrollBarNormativeMinPressure.ValueChanged += new System.EventHandler(this.setupScrollBarNormativeMinPressure_ValueChanged);
            // 
            // startPressureLabel
            // 
            resources.ApplyResources(this.startPressureLabel, "startPressureLabel");
            this.startPressureLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.startPressureLabel.BorderWidth = 1F;
            this.startPressureLabel.Name = "startPressureLabel";
            this.startPressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.startPressureLabel.SubIndicatorItem01 = true;
            this.startPressureLabel.SubText = "";
            this.startPressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stopPressureScrollBar
            // 
            this.stopPressureScrollBar.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.stopPressureScrollBar, "stopPressureScrollBar");
            this.stopPressureScrollBar.ForeColor = System.Drawing.Color.White;
            this.stopPressureScrollBar.LargeChange = 50;
            this.stopPressureScrollBar.Maximum = 300;
            this.stopPressureScrollBar.Minimum = -600;
            this.stopPressureScrollBar.Name = "stopPressureScrollBar";
            this.stopPressureScrollBar.SmallChange = 25;
            this.stopPressureScrollBar.TabStop = true;
            this.stopPressureScrollBar.Value = 200;
            this.stopPressureScrollBar.ValueChanged += new System.EventHandler(this.stopPressureScrollBar_ValueChanged);
            // 
            // labelNormativeMaxVolume
            // 
            resources.ApplyResources(this.labelNormativeMaxVolume, "labelNormativeMaxVolume");
            this.labelNormativeMaxVolume.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMaxVolume.BorderWidth = 1F;
            this.labelNormativeMaxVolume.Name = "labelNormativeMaxVolume";
            this.labelNormativeMaxVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMaxVolume.SubIndicatorItem01 = true;
            this.labelNormativeMaxVolume.SubText = "";
            this.labelNormativeMaxVolume.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // stopPressureLabel
            // 
            resources.ApplyResources(this.stopPressureLabel, "stopPressureLabel");
            this.stopPressureLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.stopPressureLabel.BorderWidth = 1F;
            this.stopPressureLabel.Name = "stopPressureLabel";
            this.stopPressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.stopPressureLabel.SubIndicatorItem01 = true;
            this.stopPressureLabel.SubText = "";
            this.stopPressureLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMinVolume
            // 
            this.labelNormativeMinVolume.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMinVolume.BorderWidth = 1F;
            resources.ApplyResources(this.labelNormativeMinVolume, "labelNormativeMinVolume");
            this.labelNormativeMinVolume.Name = "labelNormativeMinVolume";
            this.labelNormativeMinVolume.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMinVolume.SubIndicatorItem01 = true;
            this.labelNormativeMinVolume.SubText = "";
            this.labelNormativeMinVolume.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMinPressure
            // 
            this.labelNormativeMinPressure.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMinPressure.BorderWidth = 1F;
            resources.ApplyResources(this.labelNormativeMinPressure, "labelNormativeMinPressure");
            this.labelNormativeMinPressure.Name = "labelNormativeMinPressure";
            this.labelNormativeMinPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMinPressure.SubIndicatorItem01 = true;
            this.labelNormativeMinPressure.SubText = "";
            this.labelNormativeMinPressure.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelNormativeMaxPressure
            // 
            resources.ApplyResources(this.labelNormativeMaxPressure, "labelNormativeMaxPressure");
            this.labelNormativeMaxPressure.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelNormativeMaxPressure.BorderWidth = 1F;
            this.labelNormativeMaxPressure.Name = "labelNormativeMaxPressure";
            this.labelNormativeMaxPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelNormativeMaxPressure.SubIndicatorItem01 = true;
            this.labelNormativeMaxPressure.SubText = "";
            this.labelNormativeMaxPressure.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = ZALNERO.Common.UI.Wrap.None;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.pictureBox2);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.pictureBox4);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.pictureBox5);
            this.groupBox3.Controls.Add(this.secondInstructionButton);
            this.groupBox3.Controls.Add(this.pictureBox1);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.pictureBox6);
            this.groupBox3.Controls.Add(this.firstInstructionButton);
            this.groupBox3.Controls.Add(this.pictureBox7);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.pictureBox3);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label6.BorderWidth = 1F;
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label6.SubIndicatorItem01 = true;
            this.label6.SubText = "";
            this.label6.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.BorderWidth = 1F;
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.SubIndicatorItem01 = true;
            this.label5.SubText = "";
            this.label5.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.BorderWidth = 1F;
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.SubIndicatorItem01 = true;
            this.label4.SubText = "";
            this.label4.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // secondInstructionButton
            // 
            this.secondInstructionButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.secondInstructionButton, "secondInstructionButton");
            this.secondInstructionButton.Name = "secondInstructionButton";
            this.secondInstructionButton.Click += new System.EventHandler(this.secondInstructionButton_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.SubIndicatorItem01 = true;
            this.label3.SubText = "";
            this.label3.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // 
            // firstInstructionButton
            // 
            this.firstInstructionButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.firstInstructionButton, "firstInstructionButton");
            this.firstInstructionButton.Name = "firstInstructionButton";
            this.firstInstructionButton.Click += new System.EventHandler(this.firstInstructionButton_Click);
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox7, "pictureBox7");
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.SubIndicatorItem01 = true;
            this.label1.SubText = "";
            this.label1.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.SubIndicatorItem01 = true;
            this.label2.SubText = "";
            this.label2.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.nameOfSelectedTestTextBox, "nameOfSelectedTestTextBox");
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            this.nameOfSelectedTestTextBox.TextChanged += new System.EventHandler(this.NameOfTestTextBox_TextChanged);
            // 
            // ETF1SetupControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ETF1SetupControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }

}
