/*
 * A modal dialog for editing the TEOAE general settings held by the test manager. The constructor
 * shows the current values, using radio buttons for the lower and upper norm-data limits and for
 * the startup ear, and a combo box for the norm category. Those values are written back only in
 * buttonOK_Click. Cancel skips that write-back, but without the Max licence the constructor has
 * already set the shared norm category to NotSelected. The caller sets EarSettings and
 * PrintToFileSettings before showing the dialog and reads PrintToFileSettings afterwards to
 * collect what was entered in the print-to-file control.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteResources;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.PrintWizard.GeneralPrintElements;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TESettingsUI.Properties;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;
using ZALNERO.TEOAE.TECommon.EP5;

namespace ZALNERO.TEOAE.TESettingsUI
{
	using TECommonResources = ZALNERO.TEOAE.TECommon.Properties.Resources;
	using SuiteResources = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources;

	public class GeneralSetupDialog : Common.UI.GradientForm
	{
		/// <summary>
		/// The same GeneralSettings object the test manager holds, taken by reference, so
		/// assignments in buttonOK_Click and the constructor change the shared settings directly.
		/// </summary>
		private GeneralSettings gs;
		/// <summary>
		/// Null until the EarSettings property is assigned, and buttonOK_Click writes the default
		/// ear through it.
		/// </summary>
		private IEarSettings earSettings;
		private System.ComponentModel.IContainer components;
		private Common.UI.GroupBox groupBox1;
		private Common.UI.GroupBox groupBox3;
		private Common.UI.RadioButton radioButtonUpperOff;
		private Common.UI.RadioButton radioButtonUpper90;
		private Common.UI.RadioButton radioButtonUpper95;
		private Common.UI.RadioButton radioButtonUpper99;
		private Common.UI.GroupBox groupBox2;
		private Common.UI.RadioButton radioButtonLowerOff;
		private Common.UI.RadioButton radioButtonLower10;
		private Common.UI.RadioButton radioButtonLower5;
		private Common.UI.RadioButton radioButtonLower1;
		private Common.UI.Label label1;
		private Common.UI.ComboBox comboBoxSelectedNormCategory;
		private Common.UI.Button buttonOK;
		private Common.UI.Button buttonCancel;
		private Common.UI.GroupBox groupBox4;
		private Common.UI.RadioButton radioButtonRight;
		private Common.UI.RadioButton radioButtonLeft;
		/// <summary>
		/// Edited only through the PrintToFileSettings property, which copies values into it and
		/// back out.
		/// </summary>
		private ZALNERO.Common.PrintWizard.GeneralPrintElements.UI.GeneralPrintToFileControl generalPDFControl1;

		/// <summary>
		/// The getter writes the control's values into the stored instance and returns that same
		/// object, so whatever was passed to the setter is changed in place.
		/// </summary>
		public IPrintToFileSettings PrintToFileSettings
		{
			get
			{
				// Reading after the dialog closes picks up whatever the user changed in the
				// control.
				this.printToFileSettings.Enabled = this.generalPDFControl1.PDFPrintEnabled;
				this.printToFileSettings.Path = this.generalPDFControl1.PDFPrintPath;
				this.printToFileSettings.OpenAfterCreation = this.generalPDFControl1.OpenPDFAfterCreation;
				// Every file name part gets the same length limit, taken from the stored settings'
				// FileComponentMaxLength.
				this.printToFileSettings.FileNameConfig = (from x in this.generalPDFControl1.FileNameConfig
														  select new Tuple<global::SELDAVEX.Common.CommonDbTools.HL7Settings.HL7FieldSelections, int>(x,this.printToFileSettings.FileComponentMaxLength)).ToList();
				this.printToFileSettings.FileNameDelimiter = this.generalPDFControl1.FileNameDelimiter;
				// Repeated reads return the same object, refreshed from the control each time.
				return this.printToFileSettings;
			}
			set
			{
				// The value is dereferenced at once, so it must be non-null. Its
				// FileComponentMaxLength stays on the stored object for the getter to reuse.
				this.printToFileSettings = value;
				this.generalPDFControl1.PDFPrintEnabled = this.printToFileSettings.Enabled;
				this.generalPDFControl1.PDFPrintPath = this.printToFileSettings.Path;
				this.generalPDFControl1.OpenPDFAfterCreation = this.printToFileSettings.OpenAfterCreation;
				// Only the field selections reach the control; the per-part lengths are dropped
				// here and rebuilt by the getter.
				this.generalPDFControl1.FileNameConfig = (from x in this.printToFileSettings.FileNameConfig select x.Item1).ToList();
				this.generalPDFControl1.FileNameDelimiter = this.printToFileSettings.FileNameDelimiter;
			}
		}
		/// <summary>
		/// A default instance lets the getter work even if the setter is never called.
		/// </summary>
		private IPrintToFileSettings printToFileSettings = new ZALNERO.Common.PrintWizard.GeneralPrintElements.Data.PrintToFileSettings();

		public IEarSettings EarSettings
		{
			get
			{
				return this.earSettings;
			}
			// Any side other than OS selects the right ear. Assigning this after construction
			// overrides the right-ear default set in the constructor.
			set
			{
				// The field is kept before the radio button is updated, so buttonOK_Click later
				// writes DefaultEarSide back to this same object.
				earSettings = value;
				if (earSettings.DefaultEarSide == EarSide.OS)
					this.radioButtonLeft.Checked = true;
				else
					this.radioButtonRight.Checked = true;
			}
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public GeneralSetupDialog(TestManager testManager)
		{
			// Only the reference is taken here, before InitializeComponent builds the controls.
			this.gs = testManager.SettingHolderObj.GeneralSettings;
			
			InitializeComponent();
			
			// Caption texts come from the resource files and replace the designer texts.
			this.buttonCancel.Text = Common.UI.Properties.Resources.Cancel;
			this.buttonOK.Text = Common.UI.Properties.Resources.Ok;

			this.groupBox1.Text = ZALNERO.TEOAE.TECommon.Properties.Resources.GroupBoxHeaderSelectedTeoaeNormData;
			this.groupBox2.Text = ZALNERO.TEOAE.TECommon.Properties.Resources.GroupBoxHeaderLowerLimit;
			this.groupBox3.Text = ZALNERO.TEOAE.TECommon.Properties.Resources.GroupBoxHeaderUpperLimit;
			this.groupBox4.Text = ZALNERO.TEOAE.TECommon.Properties.Resources.GroupBoxHeaderStartupEar;
			this.label1.Text = ZALNERO.TEOAE.TECommon.Properties.Resources.SelectNormDataCategory;
			this.radioButtonLeft.Text = SuiteResources.Left;
			// Each percentage label formats the number into the XPercent resource. The 5% and 95%
			// entries also append a parenthesised default marker, matching the buttons the
			// designer checks first.
			this.radioButtonLower1.Text = string.Format(SuiteResources.XPercent, 1);
			this.radioButtonLower10.Text = string.Format(SuiteResources.XPercent, 10);
			this.radioButtonLower5.Text = string.Format(SuiteResources.XPercent, 5) + " " + string.Format(SuiteResources.TextInParantheses, SuiteResources.DefaultOptionLowercase);
			this.radioButtonLowerOff.Text = TECommon.Properties.Resources.NormDataSettings_Off;
			this.radioButtonRight.Text =SuiteResources.Right;
			this.radioButtonUpper90.Text = string.Format(SuiteResources.XPercent, 90);
			this.radioButtonUpper95.Text = string.Format(SuiteResources.XPercent, 95) + " " + string.Format(SuiteResources.TextInParantheses, SuiteResources.DefaultOptionLowercase);
			this.radioButtonUpper99.Text = string.Format(SuiteResources.XPercent, 99);
			this.radioButtonUpperOff.Text = TECommon.Properties.Resources.NormDataSettings_Off;

			// The resource manager is registered before any wrapper below is created.
			EnumWrapper<NormCategory>.SetResourceManager(TECommon.Properties.Resources.ResourceManager);
			// This first wrapper is never added to the combo box. Every Add below uses a fresh
			// wrapper.
			EnumWrapper<NormCategory> norm = new EnumWrapper<NormCategory>(NormCategory.NotSelected);
			
			// When true, the three test categories are offered in addition to NotSelected.
			bool noLic = testManager.HasLicense(LicenseType.Max);

			// When noLic is true the list holds four items in a fixed order, and the switch
			// indexes 0 to 2 depend on it. Otherwise the category is reset to NotSelected, so only
			// that single item exists.
			if (noLic)
			{
				norm = new EnumWrapper<NormCategory>(NormCategory.FullSecondTest);
				this.comboBoxSelectedNormCategory.Items.Add(norm);

				norm = new EnumWrapper<NormCategory>(NormCategory.Secondtest);
				this.comboBoxSelectedNormCategory.Items.Add(norm);

				norm = new EnumWrapper<NormCategory>(NormCategory.FirstTest);
				this.comboBoxSelectedNormCategory.Items.Add(norm);
			}
			else
				this.gs.NormCategory = NormCategory.NotSelected;


			// NotSelected is always added last: index 3 with the full list, index 0 otherwise.
			norm = new EnumWrapper<NormCategory>(NormCategory.NotSelected);
			this.comboBoxSelectedNormCategory.Items.Add(norm);

			// Example: with the full list and a stored Secondtest, index 1 is selected. Without
			// the licence the category was already reset, so index 0 is chosen.
			switch (this.gs.NormCategory)
			{
				case NormCategory.FullSecondTest:
					this.comboBoxSelectedNormCategory.SelectedIndex = 0;
					break;
				case NormCategory.Secondtest:
					this.comboBoxSelectedNormCategory.SelectedIndex = 1;
					break;
				case NormCategory.FirstTest:
					this.comboBoxSelectedNormCategory.SelectedIndex = 2;
					break;
				case NormCategory.NotSelected:
				default:
					// Falls back to the last item, which is always NotSelected.
					if (noLic)
						this.comboBoxSelectedNormCategory.SelectedIndex = 3;
					else
						this.comboBoxSelectedNormCategory.SelectedIndex = 0;
					break;
			}
			// always right!
			this.radioButtonRight.Checked = true;

			// Any stored value other than the three percentages, including Off, shows as Off.
			if (this.gs.LowerNormDataLimit == NormDataSettings.Percent1)
				this.radioButtonLower1.Checked = true;
			else if (this.gs.LowerNormDataLimit == NormDataSettings.Percent5)
				this.radioButtonLower5.Checked = true;
			else if (this.gs.LowerNormDataLimit == NormDataSettings.Percent10)
				this.radioButtonLower10.Checked = true;
			else
				this.radioButtonLowerOff.Checked = true;

			// Mirrors the lower-limit mapping for 99, 95 and 90. Any other stored value, Off
			// included, checks the Off button.
			if (this.gs.UpperNormDataLimit == NormDataSettings.Percent99)
				this.radioButtonUpper99.Checked = true;
			else if (this.gs.UpperNormDataLimit == NormDataSettings.Percent95)
				this.radioButtonUpper95.Checked = true;
			else if (this.gs.UpperNormDataLimit == NormDataSettings.Percent90)
				this.radioButtonUpper90.Checked = true;
			else 
				this.radioButtonUpperOff.Checked = true;
		}

		/// <summary>
		/// Runs on the OK click before the form closes, because the designer gives buttonOK
		/// DialogResult.OK and makes it the AcceptButton.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// EarSettings must be assigned before OK is clicked, because it is dereferenced here.
			this.gs.ForcedSaving = false;
			// Right is the fallback; left is stored only when its button is checked.
			this.earSettings.DefaultEarSide = EarSide.OD;
			if (this.radioButtonLeft.Checked)
				this.earSettings.DefaultEarSide = EarSide.OS;

			// If no lower button is checked the limit is stored as Off; the upper limit below
			// works the same way.
			if (this.radioButtonLower1.Checked)
				this.gs.LowerNormDataLimit = NormDataSettings.Percent1;
			else if (this.radioButtonLower5.Checked)
				this.gs.LowerNormDataLimit = NormDataSettings.Percent5;
			else if (this.radioButtonLower10.Checked)
				this.gs.LowerNormDataLimit = NormDataSettings.Percent10;
			else
				this.gs.LowerNormDataLimit = NormDataSettings.Off;

			// Example: with radioButtonUpper90 checked the stored upper limit becomes Percent90.
			if (this.radioButtonUpper99.Checked)
				this.gs.UpperNormDataLimit = NormDataSettings.Percent99;
			else if (this.radioButtonUpper95.Checked)
				this.gs.UpperNormDataLimit = NormDataSettings.Percent95;
			else if (this.radioButtonUpper90.Checked)
				this.gs.UpperNormDataLimit = NormDataSettings.Percent90;
			else
				this.gs.UpperNormDataLimit = NormDataSettings.Off;

			// With no item selected, the previously stored category is kept.
			if (this.comboBoxSelectedNormCategory.SelectedItem != null)
				this.gs.NormCategory = ((EnumWrapper<NormCategory>)this.comboBoxSelectedNormCategory.SelectedItem).Value;
		}

		/// <summary>
		/// Override disposing
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not on the finalizer
			// path.
			if (disposing)
			{				
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base form is disposed after this class's own components.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-generated layout. It creates the controls, applies the localized resources, and
		/// checks Upper95, Lower5 and Right by default; the constructor then overrides these checks
		/// from the stored settings. The Tag values are numbers stored as strings.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSetupDialog));
			this.groupBox1 = new Common.UI.GroupBox();
			this.groupBox3 = new Common.UI.GroupBox();
			this.radioButtonUpperOff = new Common.UI.RadioButton();
			this.radioButtonUpper90 = new Common.UI.RadioButton();
			this.radioButtonUpper95 = new Common.UI.RadioButton();
			this.radioButtonUpper99 = new Common.UI.RadioButton();
			this.groupBox2 = new Common.UI.GroupBox();
			this.radioButtonLowerOff = new Common.UI.RadioButton();
			this.radioButtonLower10 = new Common.UI.RadioButton();
			this.radioButtonLower5 = new Common.UI.RadioButton();
			this.radioButtonLower1 = new Common.UI.RadioButton();
			this.label1 = new Common.UI.Label();
			this.comboBoxSelectedNormCategory = new Common.UI.ComboBox();
			this.buttonOK = new Common.UI.Button();
			this.buttonCancel = new Common.UI.Button();
			this.groupBox4 = new Common.UI.GroupBox();
			this.radioButtonRight = new Common.UI.RadioButton();
			this.radioButtonLeft = new Common.UI.RadioButton();
			this.generalPDFControl1 = new ZALNERO.Common.PrintWizard.GeneralPrintElements.UI.GeneralPrintToFileControl();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.CaptionFormat = default(Common.UI.Wrap);
			this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.comboBoxSelectedNormCategory);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.MakeRoomForImage = false;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.CaptionFormat = default(Common.UI.Wrap);
			this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox3.Controls.Add(this.radioButtonUpperOff);
			this.groupBox3.Controls.Add(this.radioButtonUpper90);
			this.groupBox3.Controls.Add(this.radioButtonUpper95);
			this.groupBox3.Controls.Add(this.radioButtonUpper99);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.MakeRoomForImage = false;
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// radioButtonUpperOff
			// 
			resources.ApplyResources(this.radioButtonUpperOff, "radioButtonUpperOff");
			this.radioButtonUpperOff.ForeColor = System.Drawing.Color.White;
			this.radioButtonUpperOff.Name = "radioButtonUpperOff";
			this.radioButtonUpperOff.TabStop = true;
			this.radioButtonUpperOff.Tag = "0";
			this.radioButtonUpperOff.UseVisualStyleBackColor = true;
			// 
			// radioButtonUpper90
			// 
			resources.ApplyResources(this.radioButtonUpper90, "radioButtonUpper90");
			this.radioButtonUpper90.ForeColor = System.Drawing.Color.White;
			this.radioButtonUpper90.Name = "radioButtonUpper90";
			this.radioButtonUpper90.TabStop = true;
			this.radioButtonUpper90.Tag = "90";
			this.radioButtonUpper90.UseVisualStyleBackColor = true;
			// 
			// radioButtonUpper95
			// 
			resources.ApplyResources(this.radioButtonUpper95, "radioButtonUpper95");
			this.radioButtonUpper95.Checked = true;
			this.radioButtonUpper95.ForeColor = System.Drawing.Color.White;
			this.radioButtonUpper95.Name = "radioButtonUpper95";
			this.radioButtonUpper95.TabStop = true;
			this.radioButtonUpper95.Tag = "95";
			this.radioButtonUpper95.UseVisualStyleBackColor = true;
			// 
			// radioButtonUpper99
			// 
			resources.ApplyResources(this.radioButtonUpper99, "radioButtonUpper99");
			this.radioButtonUpper99.ForeColor = System.Drawing.Color.White;
			this.radioButtonUpper99.Name = "radioButtonUpper99";
			this.radioButtonUpper99.TabStop = true;
			this.radioButtonUpper99.Tag = "99";
			this.radioButtonUpper99.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.CaptionFormat = default(Common.UI.Wrap);
			this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox2.Controls.Add(this.radioButtonLowerOff);
			this.groupBox2.Controls.Add(this.radioButtonLower10);
			this.groupBox2.Controls.Add(this.radioButtonLower5);
			this.groupBox2.Controls.Add(this.radioButtonLower1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.MakeRoomForImage = false;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// radioButtonLowerOff
			// 
			resources.ApplyResources(this.radioButtonLowerOff, "radioButtonLowerOff");
			this.radioButtonLowerOff.ForeColor = System.Drawing.Color.White;
			this.radioButtonLowerOff.Name = "radioButtonLowerOff";
			this.radioButtonLowerOff.TabStop = true;
			this.radioButtonLowerOff.Tag = "0";
			this.radioButtonLowerOff.UseVisualStyleBackColor = true;
			// 
			// radioButtonLower10
			// 
			resources.ApplyResources(this.radioButtonLower10, "radioButtonLower10");
			this.radioButtonLower10.ForeColor = System.Drawing.Color.White;
			this.radioButtonLower10.Name = "radioButtonLower10";
			this.radioButtonLower10.TabStop = true;
			this.radioButtonLower10.Tag = "10";
			this.radioButtonLower10.UseVisualStyleBackColor = true;
			// 
			// radioButtonLower5
			// 
			resources.ApplyResources(this.radioButtonLower5, "radioButtonLower5");
			this.radioButtonLower5.Checked = true;
			this.radioButtonLower5.ForeColor = System.Drawing.Color.White;
			this.radioButtonLower5.Name = "radioButtonLower5";
			this.radioButtonLower5.TabStop = true;
			this.radioButtonLower5.Tag = "5";
			this.radioButtonLower5.UseVisualStyleBackColor = true;
			// 
			// radioButtonLower1
			// 
			resources.ApplyResources(this.radioButtonLower1, "radioButtonLower1");
			this.radioButtonLower1.ForeColor = System.Drawing.Color.White;
			this.radioButtonLower1.Name = "radioButtonLower1";
			this.radioButtonLower1.TabStop = true;
			this.radioButtonLower1.Tag = "1";
			this.radioButtonLower1.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
			this.label1.BorderWidth = 1F;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label1.SubIndicatorItem01 = true;
			this.label1.SubText = "";
			this.label1.SubTextColor = System.Drawing.Color.DarkGray;
			// 
			// comboBoxSelectedNormCategory
			// 
			this.comboBoxSelectedNormCategory.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxSelectedNormCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.comboBoxSelectedNormCategory, "comboBoxSelectedNormCategory");
			this.comboBoxSelectedNormCategory.FormattingEnabled = true;
			this.comboBoxSelectedNormCategory.Name = "comboBoxSelectedNormCategory";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// groupBox4
			// 
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.CaptionFormat = default(Common.UI.Wrap);
			this.groupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox4.Controls.Add(this.radioButtonRight);
			this.groupBox4.Controls.Add(this.radioButtonLeft);
			this.groupBox4.MakeRoomForImage = false;
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// radioButtonRight
			// 
			resources.ApplyResources(this.radioButtonRight, "radioButtonRight");
			this.radioButtonRight.Checked = true;
			this.radioButtonRight.ForeColor = System.Drawing.Color.White;
			this.radioButtonRight.Name = "radioButtonRight";
			this.radioButtonRight.TabStop = true;
			this.radioButtonRight.Tag = "0";
			this.radioButtonRight.UseVisualStyleBackColor = true;
			// 
			// radioButtonLeft
			// 
			resources.ApplyResources(this.radioButtonLeft, "radioButtonLeft");
			this.radioButtonLeft.ForeColor = System.Drawing.Color.White;
			this.radioButtonLeft.Name = "radioButtonLeft";
			this.radioButtonLeft.Tag = "1";
			this.radioButtonLeft.UseVisualStyleBackColor = true;
			// 
			// generalPDFControl1
			// 
			resources.ApplyResources(this.generalPDFControl1, "generalPDFControl1");
			this.generalPDFControl1.BackColor = System.Drawing.Color.Transparent;
			this.generalPDFControl1.FileNameConfig = null;
			this.generalPDFControl1.FileNameDelimiter = null;
			this.generalPDFControl1.Name = "generalPDFControl1";
			this.generalPDFControl1.OpenPDFAfterCreation = false;
			this.generalPDFControl1.PaintType = default(Common.UI.GroupBox.PaintTypes);
			this.generalPDFControl1.PDFPrintEnabled = false;
			this.generalPDFControl1.PDFPrintPath = "";
			// 
			// GeneralSetupDialog
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.generalPDFControl1);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "GeneralSetupDialog";
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
