/*
 * Shows a fixed warning dialog with no title-bar close button; its stop button interrupts the test
 * on the given main UI, then closes the dialog.
 */
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.TEOAE.TEMainUI;

public class LevelExceededDialog : ZALNERO.Common.UI.GradientForm {
    private TEMainUI teMainUI;
    private System.ComponentModel.IContainer components;
    private Common.UI.Label labelMessage;
    private Common.UI.Button stopTest;
    private System.Windows.Forms.PictureBox pictureBox1;
    /// <summary>
    /// Texts are set after InitializeComponent so they replace any values that ApplyResources
    /// loaded from the form's own resources.
    /// </summary>
    public LevelExceededDialog(TEMainUI ui) {
        InitializeComponent();
        Text = Resources.StimuliLevelsOutsideToleranceDialogHeader;
        labelMessage.Text = Resources.String_ExceedDialog_Message;
        stopTest.Text = Resources.ButtonStop;
        teMainUI = ui;
    }
    public sealed override string Text {
        get { return base.Text; }
        set { base.Text = value; }
    }
    private void stopTest_Click(object sender, System.EventArgs e) {
        // Interrupts the test before closing the dialog.
        teMainUI.InterruptTest();
        Close();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components is not null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LevelExceededDialog));
        labelMessage = new ZALNERO.Common.UI.Label();
        stopTest = new ZALNERO.Common.UI.Button();
        pictureBox1 = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
        SuspendLayout();
        // 
        // labelMessage
        // 
        labelMessage.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
        labelMessage.BorderWidth = 1F;
        resources.ApplyResources(labelMessage, "labelMessage");
        labelMessage.Name = "labelMessage";
        labelMessage.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
        labelMessage.SubIndicatorItem01 = true;
        labelMessage.SubText = "";
        labelMessage.SubTextColor = System.Drawing.Color.DarkGray;
        // 
        // stopTest
        // 
        stopTest.ImageTransparentColor = System.Drawing.Color.Empty;
        resources.ApplyResources(stopTest, "stopTest");
        stopTest.Name = "stopTest";
        stopTest.Click += stopTest_Click;
        // 
        // pictureBox1
        // 
        pictureBox1.BackColor = System.Drawing.Color.Transparent;
        pictureBox1.Image = ZALNERO.SuiteCommon.SuiteResources.Properties.Resources.Attention;
        resources.ApplyResources(pictureBox1, "pictureBox1");
        pictureBox1.Name = "pictureBox1";
        pictureBox1.TabStop = false;
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ControlBox = false;
        Controls.Add(pictureBox1);
        Controls.Add(stopTest);
        Controls.Add(labelMessage);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        Name = "LevelExceededDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
        ResumeLayout(false);

    }
}
