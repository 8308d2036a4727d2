/*
 * A dialog for choosing which absorbance normative data sheet is active. Each sheet is an .xml
 * file in WBANormDataHolder.NormDataPath. The combo list is filled from that folder, and the entry
 * named under Settings/SelectedWBANormData in the user settings file is preselected. OK loads the
 * chosen file into the shared WBANormDataHolder singleton and writes its name back to that
 * setting. Create builds new data from a chosen research folder and saves it as a new sheet.
 * Remove deletes a sheet's file, and Property shows the report stored with a sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZALNERO.Common.UI;
using ToolTip = System.Windows.Forms.ToolTip;
using ZALNERO.Common.XmlTools;
using ZALNERO.SuiteCommon.SuiteResources;
using ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ImpCommon;
using ImpCommon.NormData;
using Button = ZALNERO.Common.UI.Button;
using ComboBox = ZALNERO.Common.UI.ComboBox;
using GroupBox = ZALNERO.Common.UI.GroupBox;
using Label = ZALNERO.Common.UI.Label;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI.WBT
{
    public class AbsorbanceNormDataSetupDialog : GradientForm
    {
        private System.ComponentModel.IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelSelectDataSheet;
        private ComboBox comboBoxDataSheet;
        private Button buttonRemove;
        private Button buttonCreate;
        private GroupBox groupBox1;
        protected IconButton iconButtonProperty;
        private ToolTip toolTip1;
        /// <summary>
        /// Singleton instance shared beyond this dialog. OK, Create and Property each replace the
        /// data it holds, so their effects outlast the dialog.
        /// </summary>
        private readonly WBANormDataHolder normdataHolder = WBANormDataHolder.Instance();


        /// <summary>
        /// Order matters. The controls must exist before their texts are set. Setting SelectedIndex
        /// in LoadNormdataFiles raises SelectedIndexChanged, which sets the Remove and Property
        /// buttons' enabled state.
        /// </summary>
        public AbsorbanceNormDataSetupDialog()
        {
            InitializeComponent();
            UpdateResources();
            LoadNormdataFiles();
        }

        /// <summary>
        /// Replaces the designer resource captions with strings from two resource sets: this
        /// module's Resources and the suite-wide ones.
        /// </summary>
        private void UpdateResources()
        {
            Text = Resources.AbsorbanceNormativeData;
            groupBox1.Text = SuiteCommon.SuiteResources.Properties.Resources.NormDataSetupDialogHeader;
            buttonRemove.Text = SuiteCommon.SuiteResources.Properties.Resources.ButtonRemove;
            buttonCreate.Text = Resources.String_NormDataDialogGenerateButton;

            labelSelectDataSheet.Text = SuiteCommon.SuiteResources.Properties.Resources.LabelSelectDataSheet;
            buttonCancel.Text = SuiteCommon.SuiteResources.Properties.Resources.CancelButton;
            buttonOK.Text = SuiteCommon.SuiteResources.Properties.Resources.OkButton;

            toolTip1.SetToolTip(iconButtonProperty, Resources.String_GenerateAbsNormDataPropertyButtonTooltip);
        }

        private void LoadNormdataFiles()
        {
            string savedFile = Path.Combine(ImpDefaultValues.ModuleDataPath, "ImpUserSettings.xml");
            // Writes a default settings file first so that xDoc.Load below has a file to read.
            if (!File.Exists(savedFile))
            {
                //If not exists, create user settings file
                ProtocolSettingsHolder.Instance().SaveDefaultUserDocument();
            }
            // Clearing the list first lets Remove call this again to rebuild it.
            comboBoxDataSheet.Items.Clear();
            XmlDocument xDoc = XmlHelper.CreateDocument("IMPSettings");
            xDoc.Load(savedFile);
            XmlElement settingsElement = XmlHelper.SelectSingleNode(xDoc.DocumentElement, "Settings");
            string selectedNormFile = XmlHelper.ReadValue(settingsElement, "SelectedWBANormData", "");
            // An empty or missing setting falls back to the default sheet name from resources.
            if (selectedNormFile.Length == 0)
            {
                selectedNormFile = Resources.LiuSanfordNorms;
            }
            // Directory.GetFiles does not promise any order, so list order follows the file
            // system. EndsWith(".xml") is case-sensitive, so a file ending ".XML" is not listed.
            string[] files = System.IO.Directory.GetFiles(WBANormDataHolder.NormDataPath);
            foreach (string file in files)
            {
                if (file.EndsWith(".xml"))
                {
                    // Keeps the last path segment and cuts the four characters of ".xml". For
                    // example, "...\Norms\MyData.xml" gives "MyData.xml" and then "MyData"
                    // (under Mono the folder's files follow a '/': "...\Norms\/MyData.xml").
                    string[] segments = file.Split('\\', '/');
                    string filename = segments[segments.Length - 1];
                    string nameWithoutExtension = filename.Substring(0, filename.Length - 4);
                    comboBoxDataSheet.Items.Add(nameWithoutExtension);
                    // Exact, case-sensitive match against the saved name. A match selects the
                    // entry just added.
                    if (nameWithoutExtension == selectedNormFile)
                        comboBoxDataSheet.SelectedIndex = comboBoxDataSheet.Items.Count - 1;
                }
            }
            // If the saved name is not found, the first entry is chosen. An empty folder leaves
            // SelectedIndex at -1.
            if (comboBoxDataSheet.SelectedIndex < 0 && comboBoxDataSheet.Items.Count > 0)
                comboBoxDataSheet.SelectedIndex = 0;
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog
            {
                Description = Resources.String_SelectNormDataFolder,
                ShowNewFolderButton = false,
                Tag = "BrowseFolderDialog",
                SelectedPath = "C:\\WBT"
            };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                WBANormDataReport report;
                // Builds data sets from the selected folder. The out report records what was found
                // and is saved into the same file below.
                List<WBANormDataSet> generatedData = normdataHolder.CreateNormdataFromResearch(dlg.SelectedPath, out report);
                Cursor.Current = Cursors.Hand;
                // With no valid data, the user is warned and nothing is written.
                if (generatedData.Count == 0)
                {
                    ImpConstants.IMPMessageBox(this, Resources.String_GenerateAbsNormDataNoValidData, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                GenerateNormDataForm form = new GenerateNormDataForm(true)
                {
                    ReportItems = report
                };
                // Cancelling the naming form discards the generated data, and no file is written.
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                string dataName = form.DataName;

                XmlDocument doc = normdataHolder.SaveToXml(generatedData);
                report.SaveToXml(doc.DocumentElement);

                // The path is joined by plain concatenation, so NormDataPath carries its own
                // trailing separator. XmlDocument.Save overwrites any existing file with that
                // name.
                doc.Save(WBANormDataHolder.NormDataPath + dataName + ".xml");

                // Selecting the new entry raises SelectedIndexChanged. The file now exists, so
                // Remove and Property are enabled.
                comboBoxDataSheet.Items.Add(dataName);
                comboBoxDataSheet.SelectedIndex = comboBoxDataSheet.Items.Count - 1;

                // The holder uses the new data at once, but the settings file only records it if
                // OK is pressed later.
                normdataHolder.ActiveNormData = generatedData;
            }
        }

        /// <summary>
        /// buttonOK has DialogResult.OK, so the dialog closes after this handler even when it
        /// returns early with nothing selected.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxDataSheet.SelectedItem == null)
                return;
            normdataHolder.LoadFromXMlFile(WBANormDataHolder.NormDataPath + comboBoxDataSheet.SelectedItem + ".xml", this);

            string savedFile = Path.Combine(ImpDefaultValues.ModuleDataPath, "ImpUserSettings.xml");
            XmlDocument xDoc = XmlHelper.CreateDocument("IMPSettings");
            xDoc.Load(savedFile);
            XmlElement settingsElement = XmlHelper.SelectSingleNode(xDoc.DocumentElement, "Settings");
            XmlElement normElement = XmlHelper.SelectSingleNode(settingsElement, "SelectedWBANormData");
            // Adds the setting if the file has none yet; otherwise its text is replaced.
            if (normElement == null)
            {
                XmlHelper.AddElement(settingsElement, "SelectedWBANormData", comboBoxDataSheet.SelectedItem.ToString());
            }
            else
            {
                normElement.InnerText = comboBoxDataSheet.SelectedItem.ToString();
            }
            xDoc.Save(savedFile);
        }

        /// <summary>
        /// Deletes the selected sheet and rebuilds the list. The rebuild reselects the saved name,
        /// or the first entry if the saved name was removed. The settings file itself is left
        /// unchanged.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            string filename = WBANormDataHolder.NormDataPath + comboBoxDataSheet.SelectedItem + ".xml";
            if (!File.Exists(filename))
                return;
            File.Delete(filename);
            LoadNormdataFiles();
        }

        private void comboBoxDataSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            string filename = WBANormDataHolder.NormDataPath + comboBoxDataSheet.SelectedItem + ".xml";
            // Both buttons are enabled only when the file exists and is not the default resource
            // sheet, so that sheet cannot be removed or inspected here. With nothing selected,
            // SelectedItem is null and the Equals call would fail.
            iconButtonProperty.Enabled = buttonRemove.Enabled = (File.Exists(filename) && !comboBoxDataSheet.SelectedItem.Equals(Resources.LiuSanfordNorms));
        }

        /// <summary>
        /// Reloads the selected file into the shared holder to read its stored report, replacing
        /// whatever data the holder had loaded.
        /// </summary>
        private void iconButtonProperty_Click(object sender, EventArgs e)
        {
            normdataHolder.LoadFromXMlFile(WBANormDataHolder.NormDataPath + comboBoxDataSheet.SelectedItem + ".xml", this);
            GenerateNormDataForm form = new GenerateNormDataForm(false)
            {
                ReportItems = normdataHolder.WbaReport
            };
            form.ShowDialog(this);
        }

        #region "Windows Form Designer generated code "

        /// <summary>
        /// components owns toolTip1, so disposing it releases the tooltip along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbsorbanceNormDataSetupDialog));
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.buttonCreate = new ZALNERO.Common.UI.Button();
            this.buttonRemove = new ZALNERO.Common.UI.Button();
            this.labelSelectDataSheet = new ZALNERO.Common.UI.Label();
            this.comboBoxDataSheet = new ZALNERO.Common.UI.ComboBox();
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.iconButtonProperty = new ZALNERO.Common.UI.IconButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            // buttonCreate
            // 
            resources.ApplyResources(this.buttonCreate, "buttonCreate");
            this.buttonCreate.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // labelSelectDataSheet
            // 
            resources.ApplyResources(this.labelSelectDataSheet, "labelSelectDataSheet");
            this.labelSelectDataSheet.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelSelectDataSheet.BorderWidth = 1F;
            this.labelSelectDataSheet.Name = "labelSelectDataSheet";
            this.labelSelectDataSheet.RequiredIndicatorAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.labelSelectDataSheet.SubIndicatorItem01 = true;
            this.labelSelectDataSheet.SubText = "08-07-2015";
            this.labelSelectDataSheet.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // comboBoxDataSheet
            // 
            this.comboBoxDataSheet.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxDataSheet.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxDataSheet, "comboBoxDataSheet");
            this.comboBoxDataSheet.FormattingEnabled = true;
            this.comboBoxDataSheet.Name = "comboBoxDataSheet";
            this.comboBoxDataSheet.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataSheet_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.Both;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.iconButtonProperty);
            this.groupBox1.Controls.Add(this.buttonCreate);
            this.groupBox1.Controls.Add(this.buttonRemove);
            this.groupBox1.Controls.Add(this.comboBoxDataSheet);
            this.groupBox1.Controls.Add(this.labelSelectDataSheet);
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // iconButtonProperty
            // 
            resources.ApplyResources(this.iconButtonProperty, "iconButtonProperty");
            this.iconButtonProperty.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButtonProperty.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonProperty.Name = "iconButtonProperty";
            this.iconButtonProperty.Click += new System.EventHandler(this.iconButtonProperty_Click);
            // 
            // AbsorbanceNormDataSetupDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AbsorbanceNormDataSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
