namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class ReliabilityControl
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReliabilityControl));
            this.labelFast = new ZALNERO.Common.UI.Label();
            this.labelReliabilityValue = new ZALNERO.Common.UI.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelReliability = new ZALNERO.Common.UI.Label();
            this.labelReliable = new ZALNERO.Common.UI.Label();
            this.trackBarReliability = new ZALNERO.Common.UI.TrackBar();
            this.labelReliabilityName = new ZALNERO.Common.UI.Label();
            this.SuspendLayout();
            // 
            // labelFast
            // 
            this.labelFast.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelFast.BorderWidth = 1F;
            resources.ApplyResources(this.labelFast, "labelFast");
            this.labelFast.Name = "labelFast";
            this.labelFast.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFast.SubIndicatorItem01 = true;
            this.labelFast.SubText = "08-07-2015";
            this.labelFast.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelReliabilityValue
            // 
            resources.ApplyResources(this.labelReliabilityValue, "labelReliabilityValue");
            this.labelReliabilityValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelReliabilityValue.BorderWidth = 1F;
            this.labelReliabilityValue.Name = "labelReliabilityValue";
            this.labelReliabilityValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelReliabilityValue.SubIndicatorItem01 = true;
            this.labelReliabilityValue.SubText = "08-07-2015";
            this.labelReliabilityValue.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelReliability
            // 
            this.labelReliability.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelReliability.BorderWidth = 1F;
            resources.ApplyResources(this.labelReliability, "labelReliability");
            this.labelReliability.Name = "labelReliability";
            this.labelReliability.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelReliability.SubIndicatorItem01 = true;
            this.labelReliability.SubText = "08-07-2015";
            this.labelReliability.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // labelReliable
            // 
            resources.ApplyResources(this.labelReliable, "labelReliable");
            this.labelReliable.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelReliable.BorderWidth = 1F;
            this.labelReliable.Name = "labelReliable";
            this.labelReliable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelReliable.SubIndicatorItem01 = true;
            this.labelReliable.SubText = "08-07-2015";
            this.labelReliable.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // trackBarReliability
            // 
            this.trackBarReliability.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.trackBarReliability, "trackBarReliability");
            this.trackBarReliability.ForeColor = System.Drawing.Color.White;
            this.trackBarReliability.LargeChange = 1;
            this.trackBarReliability.Maximum = 3;
            this.trackBarReliability.Name = "trackBarReliability";
            this.trackBarReliability.ValueChanged += new System.EventHandler(this.trackBarReliability_ValueChanged);
            // 
            // labelReliabilityName
            // 
            resources.ApplyResources(this.labelReliabilityName, "labelReliabilityName");
            this.labelReliabilityName.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelReliabilityName.BorderWidth = 1F;
            this.labelReliabilityName.Name = "labelReliabilityName";
            this.labelReliabilityName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelReliabilityName.SubIndicatorItem01 = true;
            this.labelReliabilityName.SubText = "08-07-2015";
            this.labelReliabilityName.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // ReliabilityControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.Controls.Add(this.labelReliabilityName);
            this.Controls.Add(this.trackBarReliability);
            this.Controls.Add(this.labelReliable);
            this.Controls.Add(this.labelReliability);
            this.Controls.Add(this.labelFast);
            this.Controls.Add(this.labelReliabilityValue);
            this.DoubleBuffered = true;
            this.Name = "ReliabilityControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZALNERO.Common.UI.Label labelFast;
        private ZALNERO.Common.UI.Label labelReliabilityValue;
        private System.Windows.Forms.ToolTip toolTip1;
        private ZALNERO.Common.UI.Label labelReliability;
        private ZALNERO.Common.UI.Label labelReliable;
        private ZALNERO.Common.UI.TrackBar trackBarReliability;
        private ZALNERO.Common.UI.Label labelReliabilityName;
    }
}
