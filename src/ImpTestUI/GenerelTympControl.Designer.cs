namespace ImpTestUI
{
    partial class GenerelTympControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImpTestUI.GenerelTympControl));
            this.tympControlPanel = new ZALNERO.Common.UI.Panel();
            this.iconButtonDown = new ZALNERO.Common.UI.IconButton();
            this.iconButtonUp = new ZALNERO.Common.UI.IconButton();
            this.tympControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tympControlPanel
            // 
            this.tympControlPanel.Controls.Add(this.iconButtonDown);
            this.tympControlPanel.Controls.Add(this.iconButtonUp);
            resources.ApplyResources(this.tympControlPanel, "tympControlPanel");
            this.tympControlPanel.Name = "tympControlPanel";
            // 
            // iconButtonDown
            // 
            this.iconButtonDown.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            resources.ApplyResources(this.iconButtonDown, "iconButtonDown");
            this.iconButtonDown.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonDown.Name = "iconButtonDown";
            // 
            // iconButtonUp
            // 
            this.iconButtonUp.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            resources.ApplyResources(this.iconButtonUp, "iconButtonUp");
            this.iconButtonUp.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButtonUp.Name = "iconButtonUp";
            // 
            // GenerelTympControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tympControlPanel);
            resources.ApplyResources(this, "$this");
            this.MinimumSize = new System.Drawing.Size(0, 10);
            this.Name = "GenerelTympControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GenerelTympControl_Paint);
            this.tympControlPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private ZALNERO.Common.UI.Panel tympControlPanel;
        private ZALNERO.Common.UI.IconButton iconButtonDown;
        private ZALNERO.Common.UI.IconButton iconButtonUp;

    }
}
