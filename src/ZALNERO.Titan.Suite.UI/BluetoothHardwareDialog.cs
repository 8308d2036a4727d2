/*
 * Lists the Bluetooth devices that discovery reports on the first real hardware, and connects that
 * hardware to the device the user clicks. StartSearch clears the panel and starts DiscoverAsync.
 * Each DeviceFound adds a button stacked under lastButton. DiscoverDone either searches again at
 * once when nothing was found, or enables the timer, which reruns StartSearch every 10 s. Manager
 * events can arrive off the UI thread, so the handlers marshal with BeginInvoke and check the
 * volatile closing flag, which FormClosing and a successful connect set so that late callbacks are
 * ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using Button = ZALNERO.Common.UI.Button;
using Label = ZALNERO.Common.UI.Label;
using Panel = ZALNERO.Common.UI.Panel;

namespace ZALNERO.Titan.Suite.UI;

public class BluetoothHardwareDialog : GradientForm
{
    private readonly ZALNERO.Common.StandardCommunication.Bluetooth.IBluetoothManager btManager;
    private readonly ZALNERO.Common.GeneralHardware.IGeneralHardware hardware;

    private ZALNERO.SuiteCommon.SuiteLogic.MainLogic mainLogic;

    /// <summary>
    /// Read by manager callbacks before they marshal to the UI thread, so it is volatile.
    /// </summary>
    private volatile bool closing;
    /// <summary>
    /// Newest button in the panel and the reference for stacking the next one; null puts the next
    /// button at the top.
    /// </summary>
    private Button lastButton;

    private IContainer components;
    private Panel PanelDetectedHardware;
    private Label labelConnectTo;
    private System.Windows.Forms.Timer timer1;
    private ProgressIndicator progressIndicator;
    private Button buttonSearch;
    private Button buttonHw;

    #region Auto generated

    public BluetoothHardwareDialog(SuiteCommon.SuiteLogic.MainLogic mainLogic)
    {
        InitializeComponent();
        UpdateResources();

        this.mainLogic = mainLogic;

        DialogResult = DialogResult.No;

        // Only the first entry of RealHardware is used, and the manager comes from that same
        // hardware, so discovery and Connect go to one device.
        hardware = mainLogic.RealHardware[0];
        btManager = mainLogic.RealHardware[0].GetInterface<ZALNERO.Common.StandardCommunication.Bluetooth.IBluetoothManager>();
        btManager.DeviceFound += btManager_DeviceFound;
        btManager.DiscoverDone += btManager_DiscoverDone;
    }

    private void ConnectHardwareDialog_Load(object sender, EventArgs e)
    {
        closing = false;
        if (btManager.IsBluetoothAvailable)
        {
            StartSearch();
        }
        // StartSearch already stops the timer that the designer enabled. Without a radio no search
        // starts, so the timer stays off until the Search button starts one.
        timer1.Enabled = false;
        // Keeps buttonHw out of the panel, whose child count tells btManager_DiscoverDone whether
        // anything was found.
        PanelDetectedHardware.Controls.Remove(buttonHw);
    }

    private void UpdateResources()
    {
        Text = Resources.BluetoothConnectionDialogCaption;
        buttonSearch.Text = Resources.StringSearch;
        labelConnectTo.Text = Resources.BluetoothConnectHelpText;
    }

    public ZALNERO.Common.GeneralHardware.IGeneralHardware Hardware => hardware;

    public new void Close()
    {
        // Form is closing in UI thread. So wait for that to complete.
        if (InvokeRequired)
        {
            BeginInvoke(new MethodInvoker(Close));
            return;
        }

        base.Close();
    }

    public new DialogResult ShowDialog()
    {
        TopMost = true;
        var dialogResult = base.ShowDialog();
        TopMost = false;
        return dialogResult;
    }

    public delegate void ConnectDelegate();
    /// <summary>
    /// OnConnectAttempt is raised before each connect, and OnConnectFail after a failed Connect
    /// once a new search has begun.
    /// </summary>
    public event ConnectDelegate OnConnectAttempt;
    public event ConnectDelegate OnConnectFail;

    private void btManager_DeviceFound(string name, long serial)
    {
        if (closing)
        {
            return;
        }
        if (InvokeRequired)
        {
            // The re-entered call on the UI thread checks closing again, so a device queued before
            // closing is dropped.
            BeginInvoke(new MethodInvoker(delegate { btManager_DeviceFound(name, serial); }));
            return;
        }

        // Tag holds the serial as a boxed long, which buttonBluetoothConnect_Click unboxes to pass
        // to Connect.
        var buttonBluetooth = new Button
        { Tag = serial, Text = name, AutoSize = true, DialogResult = DialogResult.None };

        buttonBluetooth.Location = GetNextButtonLocation(buttonBluetooth);
        buttonBluetooth.Click += buttonBluetoothConnect_Click;
        PanelDetectedHardware.Controls.Add(buttonBluetooth);
        // If last button just use the buttonBluetooth as new reference
        PanelDetectedHardware.Height = buttonBluetooth.Location.Y + 40;
        lastButton = buttonBluetooth;
    }

    private Point GetNextButtonLocation(Button button)
    {
        // Centres the button and stacks it directly under lastButton: with a panel 300 wide and a
        // button 100 wide, x = 150 - 50 = 100; if lastButton is at y 0 with height 30, the new
        // button goes to y 30.
        int x = PanelDetectedHardware.Width / 2 - button.Width / 2;
        int y = 0;
        if (lastButton != null)
        {
            y = lastButton.Location.Y + lastButton.Height;
        }

        return new Point(x, y);
    }

    private void buttonBluetoothConnect_Click(object sender, EventArgs e)
    {
        // If a mouse button is used and it's not the left mouse button we don't want to do anything.
        if (e != null && e.GetType() == typeof(MouseEventArgs))
        {
            if (((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
        }

        if (closing)
        {
            return;
        }
        OnConnectAttempt?.Invoke();
        // Stops the timer so a tick cannot clear the list during the connect.
        timer1.Enabled = false;
        var serial = (long)((Button)sender).Tag;

        // Must abort before connect to get the port. Otherwise port is busy.
        btManager.AbortDiscover();
        // Called directly so the UI leaves the searching state. The panel still holds buttons, so
        // this re-enables Search and the timer and stops the progress indicator. Connect runs on
        // the UI thread, so the timer cannot tick before it returns.
        btManager_DiscoverDone();

        if (hardware.Connect(serial))
        {
            // Set before Close so that callbacks queued meanwhile are ignored.
            closing = true;
            Close();
        }
        else
        {
            StartSearch();
            OnConnectFail?.Invoke();
        }
    }

    private void btManager_DiscoverDone()
    {
        if (closing)
        {
            return;
        }

        if (InvokeRequired)
        {
            BeginInvoke(new MethodInvoker(btManager_DiscoverDone));
            return;
        }

        // An empty panel means discovery found nothing, so search again at once instead of waiting
        // for the timer. Without a radio the manager ends a search at once, so the timer searches
        // again instead.
        if (PanelDetectedHardware.Controls.Count == 0 && btManager.IsBluetoothAvailable)
        {
            StartSearch();
            return;
        }
        // While results are shown or no radio is there, the timer reruns discovery every 10 s
        // (Interval 10000). Each rerun clears the list.
        timer1.Enabled = true;
        buttonSearch.Enabled = true;
        progressIndicator.Active = false;
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
        StartSearch();
    }

    #endregion

    private void ConnectHardwareDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Set first so that manager callbacks already queued with BeginInvoke return without
        // touching the controls being cleared.
        closing = true;
        btManager.AbortDiscover();
        timer1.Enabled = false;
        PanelDetectedHardware.Controls.Clear();
    }

    private void buttonSearch_Click(object sender, EventArgs e)
    {
        // If a mouse button is used and it's not the left mouse button we don't want to do anything.
        if (e != null && e.GetType() == typeof(MouseEventArgs))
        {
            if (((MouseEventArgs)e).Button != MouseButtons.Left)
            {
                return;
            }
        }

        StartSearch();
    }

    private void StartSearch()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new MethodInvoker(StartSearch));
            return;
        }
        // Resets stacking so the first device of the new search goes to the top; the timer stays
        // off until btManager_DiscoverDone turns it back on.
        lastButton = null;
        timer1.Enabled = false;
        PanelDetectedHardware.Controls.Clear();
        buttonSearch.Enabled = false;
        progressIndicator.Active = true;
        btManager.DiscoverAsync();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        if (disposing)
        {
            // The manager is the hardware's, so a disposed dialog lets go of its events.
            btManager.DeviceFound -= btManager_DeviceFound;
            btManager.DiscoverDone -= btManager_DiscoverDone;
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        var resources = new ComponentResourceManager(typeof(BluetoothHardwareDialog));
        PanelDetectedHardware = new Panel();
        buttonHw = new Button();
        labelConnectTo = new Label();
        progressIndicator = new ProgressIndicator();
        buttonSearch = new Button();
        timer1 = new System.Windows.Forms.Timer(components);
        SuspendLayout();

        resources.ApplyResources(PanelDetectedHardware, "PanelDetectedHardware");
        PanelDetectedHardware.Name = "PanelDetectedHardware";

        buttonHw.ImageTransparentColor = Color.Empty;
        resources.ApplyResources(buttonHw, "buttonHw");
        buttonHw.Name = "buttonHw";

        resources.ApplyResources(labelConnectTo, "labelConnectTo");
        labelConnectTo.BorderColor = Color.FromArgb(60, 0, 0, 0);
        labelConnectTo.BorderWidth = 1f;
        labelConnectTo.Name = "labelConnectTo";
        labelConnectTo.RequiredIndicatorAlign = ContentAlignment.TopRight;
        labelConnectTo.SubIndicatorItem01 = true;
        labelConnectTo.SubText = "";
        labelConnectTo.SubTextColor = Color.DarkGray;

        progressIndicator.Active = false;
        resources.ApplyResources(progressIndicator, "progressIndicator");
        progressIndicator.ForeColor = Color.White;
        progressIndicator.Name = "progressIndicator";

        resources.ApplyResources(buttonSearch, "buttonSearch");
        buttonSearch.ImageTransparentColor = Color.Empty;
        buttonSearch.Name = "buttonSearch";
        buttonSearch.Click += buttonSearch_Click;

        timer1.Enabled = true;
        timer1.Interval = 10000;
        timer1.Tick += timer1_Tick;

        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(progressIndicator);
        Controls.Add(labelConnectTo);
        Controls.Add(buttonSearch);
        Controls.Add(PanelDetectedHardware);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "BluetoothHardwareDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        FormClosing += ConnectHardwareDialog_FormClosing;
        Load += ConnectHardwareDialog_Load;
        ResumeLayout(false);
        PerformLayout();
    }
}
