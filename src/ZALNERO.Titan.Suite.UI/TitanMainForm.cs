/*
 * Main window of the suite. The constructor creates and connects a database and requires a
 * selected patient; it then builds SuiteMainControl, which fills the form and receives the
 * database. If the database does not connect or no patient is selected, it shows a message, sets
 * Closing and closes without creating the control. The form logs crashes, disconnects a connected
 * Atlas database on an unhandled exception, and recreates the database when the control raises
 * ReconnectDB. It also handles a custom window message that forwards a command-line action to the
 * database and brings the suite forward. Size and position are saved and restored only when the
 * suite setting asks for it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SELDAVEX.Common.CommonDbTools.Extensions;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;
using SELDAVEX.Database.OtoAccessDatabaseNext;
using SELDAVEX.Database.StandaloneDatabaseNext;
using ZALNERO.Common.UI;
using ZALNERO.Database.AtlasDatabase;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Logging;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.WindowPositionManager;
using OtoAccess.Database;
using OtoAccess.Echo.Database;
using IConfiguration = ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration;

namespace ZALNERO.Titan.Suite.UI;

public class TitanMainForm : GradientForm
{
    private readonly SuiteMainControl suiteControl;
    IDatabase database;
    private readonly DatabaseType dbType;
    private readonly IConfiguration suiteConfig;
    private IContainer components;
    /// <summary>
    /// Set only in the constructor, when it gives up before building suiteControl.
    /// </summary>
    public bool Closing { get; }
    readonly CrashLogger crashLogger;
    public TitanMainForm(DatabaseType dbtype, string[] arguments, IConfiguration suiteConfiguration, IModuleCreator creator, IModuleUiCreator moduleUiCreator, IHardwareCreator hardwarecreator, ISuiteInitializer suiteInitializer, IModuleSelector moduleSelector)
    {
        crashLogger = new CrashLogger();
        dbType = dbtype;
        suiteConfig = suiteConfiguration;
        Closing = false;

        var logging = new Logging.LoggingModule(suiteConfiguration.DevelopmentState);
        logging.CrashActionLogger.AddLogger(crashLogger);

        // Registered before the database is created, so a crash during startup is also logged.
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

        new Nuggets.CrashReport.Green.CrashReport($"{suiteConfiguration.SuiteName} {suiteConfiguration.BuildVersion}");
        Splash.ShowSplash(Resources.Loading);
        database = CreateDatabase(dbType, suiteConfiguration);

        if (!database.IsConnected)
        {
            SuiteMessage.Show(this, suiteConfiguration, Resources.String_NoConnection, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Closing = true;
            Splash.CloseSplash();
            Close();
            return;
        }

        // The patient selector is shown only when no valid patient is selected; if it returns
        // false, startup ends.
        if (database.SelectedPatient.IsNotValid() && !database.ShowPatientSelector())
        {
            SuiteMessage.Show(this, suiteConfiguration, Resources.String_NoPatient, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            Closing = true;
            Splash.CloseSplash();
            Close();
            return;
        }

        // Reached only with a connected database and a valid patient; the control is docked to
        // fill the form.
        suiteControl = new SuiteMainControl(suiteConfiguration, creator, hardwarecreator, logging.TestActionLogger)
        {
            BackColor = Color.Transparent,
            Dock = DockStyle.Fill,
            Location = new Point(0, 0),
            Name = "suiteControl",
            Size = new Size(1024, 768),
            TabIndex = 0,
            Database = database,
        };
        suiteControl.ReconnectDB += SuiteControlOnReconnectDb;

        Controls.Add(suiteControl);
        InitializeComponent();

        Splash.CloseSplash();

        suiteControl.CloseRequest += Close;

        var windowPositionManager = new WindowPositionManager(suiteConfiguration.SettingsPath);

        // The setting is read when the form closes, so a change made while running decides whether
        // size and position are saved.
        FormClosing += (sender, args) =>
        {
            if (!suiteControl.Suite.SuiteSetting.RememberWindowPosition)
            {
                return;
            }
            windowPositionManager.SaveCurrentSizeAndPosition(this);
        };

        if (suiteControl.Suite.SuiteSetting.RememberWindowPosition)
        {
            windowPositionManager.RequestLastSizeAndPosition(this);
        }
        else
        {
            WindowState = FormWindowState.Maximized;
        }

        // Brings the new window in front of others; MainForm_Load activates it and clears TopMost
        // so other windows can cover it again.
        TopMost = true;
    }

    private void MainForm_Load(object sender, EventArgs e)
    {
        Activate();
        TopMost = false;
    }

    protected override void WndProc(ref Message m)
    {
        // A custom message carries an action id in LParam; a missing or disconnected database gets
        // a reconnect attempt through TryRecconectDb first.
        if (m.Msg == NativeMethods.windowMessageTitan)
        {
            if (database is null || !database.IsConnected)
            {
                suiteControl.TryRecconectDb();
            }
            database.SendCommandLineActionRequestToDbImpl(m.LParam.ToNoahUniqueActionId());

            Tools.SetForeground(Process.GetCurrentProcess(), suiteControl.Suite);
            // int.MinValue is taken as no action, so only a real id starts the session startup
            // module.
            if (m.LParam.ToNoahUniqueActionId() != int.MinValue)
            {
                suiteControl.SessionStartUpModule();
            }
        }
        else
        {
            base.WndProc(ref m);
        }
    }

    private void SuiteControlOnReconnectDb()
    {
        // Replaces both the form's reference and the control's, so crash handling and WndProc use
        // the new database.
        suiteControl.Database = database = CreateDatabase(dbType, suiteConfig);
    }

    private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        crashLogger.DoCrashLog((Exception)e.ExceptionObject);

        // Only a connected Atlas database is disconnected. The handler removes itself first, so a
        // later unhandled exception is only logged.
        if (database is not null && database.DatabaseType == DatabaseType.Atlas && database.IsConnected)
        {
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            database.Disconnect();
        }
    }

    IDatabase CreateDatabase(DatabaseType databaseType, IConfiguration suiteConfiguration)
    {
        IDatabase databaseImpl;

        switch (databaseType)
        {
            case DatabaseType.OtoAccessNext:
                // Create sets up the factory; the database object is then read from Instance.
                SELDAVEX.Database.OtoAccessDatabaseNext.OtoAccessFactory.Create(suiteConfiguration.OtoAccessNextGuid);
                databaseImpl = SELDAVEX.Database.OtoAccessDatabaseNext.OtoAccessFactory.Instance;
                // Blocks the calling thread, polling every 500 ms, until the database is connected
                // and has a selected patient; the loop has no other exit.
                while (!databaseImpl.IsConnected || databaseImpl.SelectedPatient is null)
                {
                    Thread.Sleep(500);
                }
                break;

            case DatabaseType.Noah:
                databaseImpl = SELDAVEX.Database.NoahDatabaseNext.NoahDatebaseFactory.Create(moduleServerControl: null, suiteConfiguration.NoahConfiguration.NoahModuleId, new MimeRen.EvrovexConfiguration());
                break;
            case DatabaseType.Atlas:
                ZALNERO.Database.AtlasDatabase.AtlasDatabase.Create(suiteConfiguration.ApplicationGuid);
                databaseImpl = ZALNERO.Database.AtlasDatabase.AtlasDatabase.Instance;
                break;
            case DatabaseType.EchoOtoAccess:
                // The licence check is passed as a lambda, so it reads suiteControl whenever it is
                // called. It yields false before the control exists, or when no module's hardware
                // reports an Echo licence for its ModuleId.
                databaseImpl = DatabaseFactory.Create(Guid.Parse(suiteConfiguration.ApplicationGuid),
                    () => suiteControl?.Suite?.Modules?.Any(x => x.Hardware?.HasEchoLicense(x.ModuleId) ?? false) ?? false);
                break;
            default:
                // Any other type falls back to SAInterface built on the settings path.
                databaseImpl = new SAInterface(suiteConfiguration.SettingsPath);
                break;
        }

        return databaseImpl;
    }

    public void Initialize()
    {
        suiteControl.Initialize();
    }

    private void TitanMainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        suiteControl.ParentForm_FormClosing(sender, e);
    }

    private void TitanMainForm_Move(object sender, EventArgs e)
    {
        // Moving the window reuses the control's resize handler, passing null event args.
        suiteControl.SuiteMainControl_Resize(this, null);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(TitanMainForm));
        SuspendLayout();

        AutoScaleMode = AutoScaleMode.Inherit;
        BackColor = Color.Fuchsia;
        ClientSize = new Size(1024, 961);
        Icon = (Icon)resources.GetObject("$this.Icon");
        Name = "TitanMainForm";
        FormClosing += TitanMainForm_FormClosing;
        Load += MainForm_Load;
        Move += TitanMainForm_Move;
        ResumeLayout(false);
    }
}
