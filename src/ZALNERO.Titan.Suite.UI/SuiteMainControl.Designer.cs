namespace ZALNERO.Titan.Suite.UI
{
    using System.Windows.Forms;

    partial class SuiteMainControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage tabPageTeoae;
        private System.Windows.Forms.TabPage tabPageWbr;
        private System.Windows.Forms.TabPage tabPageDpoae;
        private ZALNERO.Common.UI.TabPanel tabPanelModules;
        private ZALNERO.Common.UI.Panel panelMain;
        private ZALNERO.Common.Components.STABackgroundWorker connectionBackgroundWorker;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuiteMainControl));
            this.tabPageTeoae = new System.Windows.Forms.TabPage();
            this.tabPageDpoae = new System.Windows.Forms.TabPage();
            this.tabPageWbr = new System.Windows.Forms.TabPage();
            this.panelMain = new ZALNERO.Common.UI.Panel();
            this.tabPanelModules = new ZALNERO.Common.UI.TabPanel();
            this.connectionBackgroundWorker = new global::ZALNERO.Common.Components.STABackgroundWorker();
            this.SuspendLayout();
            // 
            // tabPageTeoae
            // 
            this.tabPageTeoae.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(112)))), ((int)(((byte)(125)))));
            resources.ApplyResources(this.tabPageTeoae, "tabPageTeoae");
            this.tabPageTeoae.Name = "tabPageTeoae";
            this.tabPageTeoae.UseVisualStyleBackColor = true;
            // 
            // tabPageDpoae
            // 
            resources.ApplyResources(this.tabPageDpoae, "tabPageDpoae");
            this.tabPageDpoae.Name = "tabPageDpoae";
            this.tabPageDpoae.UseVisualStyleBackColor = true;
            // 
            // tabPageWbr
            // 
            this.tabPageWbr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(112)))), ((int)(((byte)(125)))));
            resources.ApplyResources(this.tabPageWbr, "tabPageWbr");
            this.tabPageWbr.Name = "tabPageWbr";
            this.tabPageWbr.UseVisualStyleBackColor = true;
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // tabPanelModules
            // 
            resources.ApplyResources(this.tabPanelModules, "tabPanelModules");
            this.tabPanelModules.Name = "tabPanelModules";
            this.tabPanelModules.SelectedItem = null;
            this.tabPanelModules.TabColor = System.Drawing.Color.White;
            // 
            // connectionBackgroundWorker
            // 
            this.connectionBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.connectionBackgroundWorker_DoWork);
            // 
            // SuiteMainControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabPanelModules);
            this.Controls.Add(this.panelMain);
            this.Name = "SuiteMainControl";
            this.Load += new System.EventHandler(this.SuiteMainForm_Load);
            this.Resize += new System.EventHandler(this.SuiteMainControl_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
