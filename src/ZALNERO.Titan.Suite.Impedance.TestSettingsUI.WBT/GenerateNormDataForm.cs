/*
 * Shows a quality report for norm data and, in generate mode, takes and checks a name for the new
 * sheet. The caller sets ReportItems before ShowDialog. The Load handler then builds seven age
 * groups, fills two rows per group from the report, and shows or hides the name field and Cancel
 * for the chosen mode. The OK handler keeps the form open while a generate-mode name is invalid.
 * After OK, the caller reads DataName.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ImpCommon;
using ImpCommon.NormData;
using Button = ZALNERO.Common.UI.Button;
using GroupBox = ZALNERO.Common.UI.GroupBox;
using Label = ZALNERO.Common.UI.Label;
using ListView = ZALNERO.Common.UI.ListView;
using TextBox = ZALNERO.Common.UI.TextBox;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI.WBT
{
    /// <summary>
    /// Shows a norm data quality report as one ambient row and one peak row per age group. When
    /// generate is true, it also asks for the new sheet's name and checks that name on OK.
    /// </summary>
    public class GenerateNormDataForm : GradientForm
    {
        /// <summary>
        /// Stays null until the Load handler runs; UpdateListView indexes it by position, 0 to 6.
        /// </summary>
        private ListViewGroup[] groups;

        /// <summary>
        /// Stays null unless ReportItems was set, and is read only when the form loads, so a report
        /// set after that never reaches the list.
        /// </summary>
        private WBANormDataReport report;
        /// <summary>
        /// Set once by the constructor; it decides which controls are visible and whether the name
        /// check can block OK.
        /// </summary>
        private bool generateData;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private ListView listViewNormDataList;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderPressure;
        private ColumnHeader columnHeaderCount;
        private ColumnHeader columnHeaderCheck;
        private Label label2;
        private TextBox textBoxNormdata;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// Must be set before the form loads; a null report leaves the list empty.
        /// </summary>
        public WBANormDataReport ReportItems
        {
            // Write-only: the report cannot be read back through this property.
            set { report = value; }
        }
        public string DataName
        {
            get
            {
                // Returns the text as typed, not trimmed; in generate mode, IsValidFileName
                // rejects leading or trailing spaces instead of removing them.
                return textBoxNormdata.Text;
            }
        }
        public GenerateNormDataForm(bool generate)
        {
            generateData = generate;
            InitializeComponent();
            UpdateResources();
        }

        /// <summary>
        /// Runs after InitializeComponent because the controls must exist; these texts replace the
        /// ones the designer resources applied.
        /// </summary>
        private void UpdateResources()
        {
            Text = SuiteCommon.SuiteResources.Properties.Resources.StringNormativeData;
            groupBox1.Text = Resources.String_GeneratedResearchDataStatus;

            label2.Text = Resources.String_GeneratedNormdataName;
            buttonCancel.Text = SuiteCommon.SuiteResources.Properties.Resources.CancelButton;
            buttonOK.Text = SuiteCommon.SuiteResources.Properties.Resources.OkButton;

            columnHeaderName.Text = Resources.String_NormDataAgeCategory;
            columnHeaderPressure.Text = Resources.String_NormDataPressure;
            columnHeaderCount.Text = Resources.String_NormDataCount;
            columnHeaderCheck.Text = Resources.String_NormDataQuality;
        }

        private void GenerateNormDataForm_Load(object sender, EventArgs e)
        {
            // Seven groups, in the same order as ReportEntries: entry 0 is newborns and entry 6 is
            // adults. UpdateListView relies on both this count and this order.
            groups = new ListViewGroup[7];
            groups[0] = new ListViewGroup(Resources.StringNewborns) { Tag = Resources.StringNewborns };
            listViewNormDataList.Groups.Add(groups[0]);
            groups[1] = new ListViewGroup(Resources.String1MonthTo2Months) { Tag = Resources.String1MonthTo2Months };
            listViewNormDataList.Groups.Add(groups[1]);
            groups[2] = new ListViewGroup(Resources.String2MonthsTo6Months) { Tag = Resources.String2MonthsTo6Months };
            listViewNormDataList.Groups.Add(groups[2]);
            groups[3] = new ListViewGroup(Resources.String6MonthsTo3Years) { Tag = Resources.String6MonthsTo3Years };
            listViewNormDataList.Groups.Add(groups[3]);
            groups[4] = new ListViewGroup(Resources.String3YearsTo11Years) { Tag = Resources.String3YearsTo11Years };
            listViewNormDataList.Groups.Add(groups[4]);
            groups[5] = new ListViewGroup(Resources.String11yearsTo16Years) { Tag = Resources.String11yearsTo16Years };
            listViewNormDataList.Groups.Add(groups[5]);
            groups[6] = new ListViewGroup(Resources.StringAdult) { Tag = Resources.StringAdult };
            listViewNormDataList.Groups.Add(groups[6]);

            // With no report, the seven group headers are still added, but there are no rows.
            if (report != null)
                UpdateListView();
            // The name field and Cancel show only when generating. In view mode, OK moves from x
            // 181 to x 276.
            label2.Visible = textBoxNormdata.Visible = buttonCancel.Visible = generateData;
            buttonOK.Location = generateData ? new System.Drawing.Point(181, buttonOK.Location.Y) : new System.Drawing.Point(276, buttonOK.Location.Y);
        }
        /// <summary>
        /// Adds an ambient row and then a peak row for each of the seven age groups, so
        /// ReportEntries needs at least seven entries.
        /// </summary>
        private void UpdateListView()
        {
            // UpdateListView is called only from the Load handler after all seven groups are made,
            // so this check passes there; any entries past index 6 in ReportEntries are not shown.
            if (groups.Length != 7)
                return;
            // Within each group the ambient row is added before the peak row, and rows appear in
            // the order they are added.
            ListViewItem item = new ListViewItem(GetStringList(true, report.ReportEntries[0]), groups[0]);
            listViewNormDataList.Items.Add(item);
            item = new ListViewItem(GetStringList(false, report.ReportEntries[0]), groups[0]);
            listViewNormDataList.Items.Add(item);

            item = new ListViewItem(GetStringList(true, report.ReportEntries[1]), groups[1]);
            listViewNormDataList.Items.Add(item);
            item = new ListViewItem(GetStringList(false, report.ReportEntries[1]), groups[1]);
            listViewNormDataList.Items.Add(item);

            item = new ListViewItem(GetStringList(true, report.ReportEntries[2]), groups[2]);
            listViewNormDataList.Items.Add(item);
            item = new ListViewItem(GetStringList(false, report.ReportEntries[2]), groups[2]);
            listViewNormDataList.Items.Add(item);

            item = new ListViewItem(GetStringList(true, report.ReportEntries[3]), groups[3]);
            listViewNormDataList.Items.Add(item);
            item = new ListViewItem(GetStringList(false, report.ReportEntries[3]), groups[3]);
            listViewNormDataList.Items.Add(item);

            item = new ListViewItem(GetStringList(true, report.ReportEntries[4]), groups[4]);
            listViewNormDataList.Items.Add(item);
            item = new ListViewItem(GetStringList(false, report.ReportEntries[4]), groups[4]);
            listViewNormDataList.Items.Add(item);

            item = new ListViewItem(GetStringList(true, report.ReportEntries[5]), groups[5]);
            listViewNormDataList.Items.Add(item);
            item = new ListViewItem(GetStringList(false, report.ReportEntries[5]), groups[5]);
            listViewNormDataList.Items.Add(item);

            item = new ListViewItem(GetStringList(true, report.ReportEntries[6]), groups[6]);
            listViewNormDataList.Items.Add(item);
            item = new ListViewItem(GetStringList(false, report.ReportEntries[6]), groups[6]);
            listViewNormDataList.Items.Add(item);
        }
        /// <summary>
        /// Returns the four column texts: an empty first column because the group header names the
        /// age, then the pressure type, the count and the quality. A count of "0" shows "-" instead
        /// of a percentage; a count of "12" with quality "85" shows "85%".
        /// </summary>
        private string[] GetStringList(bool ambient, WBAReportEntry entry)
        {
            string[] strings = new string[4];
            strings[0] = "";
            strings[1] = ambient ? SuiteCommon.SuiteResources.Properties.Resources.RadioButtonAmbient : SuiteCommon.SuiteResources.Properties.Resources.RadioButtonPeak;
            strings[2] = ambient ? entry.AmbientCountStr : entry.TPPCountStr;
            // Only a count string exactly equal to "0" gets the dash; the quality text is added as
            // it is, followed by a percent sign.
            strings[3] = strings[2] == "0" ? "-" : ((ambient ? entry.AmbientQualityStr : entry.TPPQualityStr) + "%");
            return strings;
        }

        /// <summary>
        /// Checks a name that may also be a path. A leading drive such as "c:\" needs a letter, a
        /// backslash and at least one more character, and is then stripped. The rest fails if it
        /// ends in a backslash, has leading or trailing whitespace, contains a double backslash, or
        /// holds an invalid file name character other than backslash. For example, "Norms 2"
        /// passes, while " Norms" and "a\\b" fail.
        /// </summary>
        public bool IsValidFileName(string name)
        {
            // Null, empty and whitespace-only names all fail here, before any indexing into the
            // string.
            if (String.IsNullOrWhiteSpace(name))
                return false;
            // ToLower lets upper-case drives pass: "C:\Norms" becomes "Norms". "c:" and "c:\" are
            // too short and fail, and "1:\x" fails the letter test.
            if (name.Length > 1 && name[1] == ':')
            {
                if (name.Length < 4 || name.ToLower()[0] < 'a' || name.ToLower()[0] > 'z' || name[2] != '\\')
                    return false;
                name = name.Substring(3);
            }
            // One of the two leading backslashes is dropped, so "\\srv\Norms" becomes
            // "\srv\Norms", which then passes; without this, the double-backslash test below would
            // reject every UNC path.
            if (name.StartsWith("\\\\")) //UNC
                name = name.Substring(1);
            // Backslash is removed from the invalid set so that names with folder parts can pass;
            // on Windows, characters such as '*', '?', ':' and '/' still make the name fail.
            if (name.EndsWith("\\") || !name.Trim().Equals(name) || name.Contains("\\\\") || name.IndexOfAny(Path.GetInvalidFileNameChars().Where(x => x != '\\').ToArray()) >= 0)
                return false;
            return true;
        }

        /// <summary>
        /// The name check only counts when generating. Resetting DialogResult keeps the form open
        /// after the warning, which quotes the rejected name.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The name is checked in view mode as well, but the result is ignored there, so OK
            // always closes the form in that mode.
            if (!IsValidFileName(DataName) && generateData)
            {
                // The rejected name fills the first placeholder of the resource string.
                ImpConstants.IMPMessageBox(this, string.Format(Resources.String_InvalidNormDataFileName, DataName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The button's DialogResult.OK would otherwise close the modal form once this
                // handler returns.
                DialogResult = DialogResult.None;
            }
        }

        #region "Windows Form Designer generated code "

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

        /// <summary>
        /// buttonOK is also the AcceptButton, so pressing Enter goes through the same Click handler
        /// and the same name check.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenerateNormDataForm));
            this.groupBox1 = new ZALNERO.Common.UI.GroupBox();
            this.label2 = new ZALNERO.Common.UI.Label();
            this.textBoxNormdata = new ZALNERO.Common.UI.TextBox();
            this.listViewNormDataList = new ZALNERO.Common.UI.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPressure = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCount = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCheck = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new ZALNERO.Common.UI.Button();
            this.buttonCancel = new ZALNERO.Common.UI.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZALNERO.Common.UI.Wrap.Both;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxNormdata);
            this.groupBox1.Controls.Add(this.listViewNormDataList);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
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
            // textBoxNormdata
            // 
            this.textBoxNormdata.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxNormdata.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxNormdata, "textBoxNormdata");
            this.textBoxNormdata.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxNormdata.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxNormdata.Name = "textBoxNormdata";
            this.textBoxNormdata.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // listViewNormDataList
            // 
            this.listViewNormDataList.AllowDrop = true;
            this.listViewNormDataList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderPressure,
            this.columnHeaderCount,
            this.columnHeaderCheck});
            resources.ApplyResources(this.listViewNormDataList, "listViewNormDataList");
            this.listViewNormDataList.FullRowSelect = true;
            this.listViewNormDataList.GridLines = true;
            this.listViewNormDataList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewNormDataList.HideSelection = false;
            this.listViewNormDataList.MultiSelect = false;
            this.listViewNormDataList.Name = "listViewNormDataList";
            this.listViewNormDataList.UseCompatibleStateImageBehavior = false;
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // columnHeaderPressure
            // 
            resources.ApplyResources(this.columnHeaderPressure, "columnHeaderPressure");
            // 
            // columnHeaderCount
            // 
            resources.ApplyResources(this.columnHeaderCount, "columnHeaderCount");
            // 
            // columnHeaderCheck
            // 
            resources.ApplyResources(this.columnHeaderCheck, "columnHeaderCheck");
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
            // GenerateNormDataForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GenerateNormDataForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.GenerateNormDataForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
