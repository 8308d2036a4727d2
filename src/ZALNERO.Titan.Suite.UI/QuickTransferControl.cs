/*
 * Fills its host with an image and, as a content element, shows or hides a group of side bar
 * controls that belong to other parts of the program. The controls passed to the constructor are
 * shown on activation only when the quick-transfer flag was set, and they are hidden on every
 * deactivation.
 */
using System.ComponentModel;
using System.Windows.Forms;
using global::ZALNERO.SuiteCommon.SuiteResources;

namespace ZALNERO.Titan.Suite.UI
{
    public sealed class QuickTransferControl : UserControl, IContentElement
    {
        readonly Control[] sideBarControls;
        private bool quicktransferVisible;
        
        public QuickTransferControl(bool quicktransfervisible, params Control[] controls)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            // The params array is stored as given, so a caller passing its own array shares it;
            // passing no controls yields an empty array and both loops do nothing.
            sideBarControls = controls;
            quicktransferVisible = quicktransfervisible;
        }

        #region IContentElement Members

        /// <summary>
        /// Gets the control for this content element.
        /// </summary>
        public Control ContentControl
        {
            get { return this; }
        }

        /// <summary>
        /// Shows the side bar controls when quick transfer is visible.
        /// </summary>
        public void Active()
        {
            if (!quicktransferVisible)
                return;

            foreach (Control control in sideBarControls)
            {
                control.Visible = true;
            }
        }

        /// <summary>
        /// Asks form whether it's ready to be de-activated.
        /// </summary>
        /// <returns>True, if success.</returns>
        public bool Deactivate()
        {
            // Hide the side bar controls
            MakeNotVisible();

            return true;
        }

        private void MakeNotVisible()
        {
            // When called from another thread, the hiding is posted to the UI thread with
            // BeginInvoke, so Deactivate may return true before the controls are actually hidden.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(MakeNotVisible));
                return;
            }

            foreach (Control control in sideBarControls)
            {
                control.Visible = false;
            }
        }


        /// <summary>
        /// No key is handled here; every key returns false.
        /// </summary>
        public bool KeyPressed(Keys key)
        {
            return false;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region C O M P O N E N T  D E S I G N E R  C O D E

        private PictureBox pictureBox1;
        private IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickTransferControl));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.TitanSuite;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // QuickTransferControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBox1);
            this.Name = "QuickTransferControl";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
