using System.ComponentModel;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// Manual settings panel for 3D tympanometry; it adds no controls of its own.
    /// </summary>
    public class Manual3DTSettings : ManualUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        public Manual3DTSettings()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // With no controls to show, the panel reports zero height and starts hidden.
            controlHeight = 0;

            Visible = false;
        }

        /// <summary> 
        /// Clean up any resources being used.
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
