using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using Label = ZALNERO.Common.UI.Label;
using Panel = ZALNERO.Common.UI.Panel;

namespace ImpTestUI
{
    /// <summary>
    /// This class is a panel whose heading is a Label and 
    /// whose contents is intended to be a graph.
    /// </summary>
    public class PanelWithHeadline : IaUserControl
    {
        private EarSide earSide;
        private string heading;
        private Image leftEarImage;
        private Image rightEarImage;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label headingLabel;
        private PictureBox earSidePictureBox;
        public Panel graphArea;

        public PanelWithHeadline(EarSide side)
        {
            InitializeComponent();

            this.leftEarImage = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_blue_24x24;
            this.rightEarImage = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_red_24x24;
            heading = "Set this Headline";
            this.EarSide = side;
        
        }

        public PanelWithHeadline()
        {
            InitializeComponent();

            this.leftEarImage = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_blue_24x24;
            this.rightEarImage = global::ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Ear_red_24x24;
            heading = "Set this Headline";
            this.EarSide = EarSide.None;

        }
        /// <summary>
        /// Returns or sets the ear side of this PanelWithHeadline class. This control
        /// renders the image corresponding to this property's value beside its heading.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                earSide = value;
                switch (earSide)
                {
                    case EarSide.left:
                        this.headingLabel.ForeColor = Colors.Blue;
                        this.earSidePictureBox.Image = leftEarImage;
                        break;
                    case EarSide.right:
                        this.headingLabel.ForeColor = Colors.Red;
                        this.earSidePictureBox.Image = rightEarImage;
                        break;
                    case EarSide.Both:
                        this.headingLabel.ForeColor = Color.Black;
                        this.earSidePictureBox.Image = null;
                        break;
                }
                Heading =  heading;
            }
        }
        /// <summary>
        /// Returns or sets the Heading of this PanelWithHeadline class. The heading
        /// and the ear side image are centred in the upper part of this control.
        /// </summary>
        public string Heading
        {
            get { return heading; }
            set
            {
                heading = value;
                this.SuspendLayout();
                headingLabel.Font = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                headingLabel.Text = heading;
                int shiftLeft = (this.Width - (headingLabel.Width + earSidePictureBox.Width)) / 2;

                switch (earSide)
                {
                    case EarSide.left:
                        this.earSidePictureBox.Left = shiftLeft;
                        this.headingLabel.Left = shiftLeft + earSidePictureBox.Width;
                        break;
                    case EarSide.right:
                        this.earSidePictureBox.Left = shiftLeft + headingLabel.Width;
                        this.headingLabel.Left = shiftLeft;
                        break;
                    case EarSide.Both:
                        this.headingLabel.Left = (this.Width  - headingLabel.Width)/2;
                        this.earSidePictureBox.Left = headingLabel.Left + headingLabel.Width;
                        break;
                }

                this.ResumeLayout();

            }
        }

        public Panel Content
        {
            get
            {
                return this.graphArea;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch { }
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelWithHeadline));
            this.panel1 = new ZALNERO.Common.UI.Panel();
            this.earSidePictureBox = new System.Windows.Forms.PictureBox();
            this.headingLabel = new ZALNERO.Common.UI.Label();
            this.graphArea = new ZALNERO.Common.UI.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.earSidePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.earSidePictureBox);
            this.panel1.Controls.Add(this.graphArea);
            this.panel1.Controls.Add(this.headingLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.DropShadow = true;
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZALNERO.Common.UI.Corners.TopLeft | ZALNERO.Common.UI.Corners.TopRight | ZALNERO.Common.UI.Corners.BottomLeft | ZALNERO.Common.UI.Corners.BottomRight;
            // 
            // earSidePictureBox
            // 
            resources.ApplyResources(this.earSidePictureBox, "earSidePictureBox");
            this.earSidePictureBox.Name = "earSidePictureBox";
            this.earSidePictureBox.TabStop = false;
            // 
            // headingLabel
            // 
            resources.ApplyResources(this.headingLabel, "headingLabel");
            this.headingLabel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.headingLabel.BorderWidth = 1F;
            this.headingLabel.ForeColor = System.Drawing.Color.Black;
            this.headingLabel.Name = "headingLabel";
            this.headingLabel.PaintType = ZALNERO.Common.UI.Label.PaintTypes.Default;
            this.headingLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.headingLabel.SubIndicatorItem01 = true;
            this.headingLabel.SubText = "";
            this.headingLabel.SubTextColor = System.Drawing.Color.DarkGray;
            // 
            // graphArea
            // 
            resources.ApplyResources(this.graphArea, "graphArea");
            this.graphArea.Name = "graphArea";
            // 
            // PanelWithHeadline
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "PanelWithHeadline";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.earSidePictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
