using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using TitanConfiguration;
using Xunit;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;
using ZALNERO.SuiteCommon.SuiteUi;
using ZALNERO.SuiteCommon.SuiteUi.PasswordProtection;
using ZALNERO.Titan.Common.TitanHardware;
using ZALNERO.Titan.Suite;
using ZALNERO.Titan.Suite.UI;
using IPatient = SELDAVEX.Common.DatabaseInterface.IPatient;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.Suite
{
    /// <summary>
    /// The suite's own page (the MAIN tab) as SuiteMainControl makes it: MainLogic on the suite's
    /// configuration, settings and password protection, the ServiceControl on it, and the simulated
    /// instrument handed over as the suite's simulation mode does; a client of the database.
    /// </summary>
    public class ServicePageTests : IDisposable
    {
        private readonly SettingsFolder settingsFolder = new SettingsFolder();
        private readonly string databaseFolder = Path.Combine(Path.GetTempPath(), "ServicePageTests-" + Guid.NewGuid().ToString("N"));
        private readonly string dataPath = TitanHwCreator.DataPath;
        private readonly Form form = new Form { ClientSize = new Size(1280, 800) };
        private readonly MainLogic suite;
        private readonly ServiceControl page;
        private readonly IPatient client;

        public ServicePageTests()
        {
            // the simulated instrument keeps its clients and protocols under the suite's settings folder
            var configuration = new TitanConfiguration.TitanConfiguration();
            TitanHwCreator.DataPath = configuration.SettingsPath;
            var settings = new SuiteSetting(configuration);
            suite = new MainLogic(new HardwareCreator(), configuration.GetAvailebelHardwareIds(ModuleId.NONE), configuration, settings, new PasswordProtection(settings.Password));
            page = new ServiceControl(suite);
            page.mainLogic_SuiteLoaded(null, null);

            var database = new SAInterface(databaseFolder);
            client = database.GetInstance<IPatient>();
            client.FirstName = "Greta";
            client.LastName = "Holm-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            client.SocialSecurityNumber = "S-" + client.LastName;
            client.Save(true);
            database.SelectedPatient = (SAPatient)client;
            suite.Database = database;

            form.Controls.Add(page);
            form.Show();
            suite.SetModules(new IModuleLogic[] { page });
            suite.Initialize();
            page.Initialize(suite);
            suite.SetHardware(null);
            Assert.True(suite.SimulatedHardware.Connect(0));
            suite.SetHardware(suite.SimulatedHardware);
            Application.DoEvents();
        }

        public void Dispose()
        {
            suite.SetHardware(null);
            suite.SimulatedHardware.Disconnect();
            form.Dispose();
            TitanHwCreator.DataPath = dataPath;
            settingsFolder.Dispose();
            Directory.Delete(databaseFolder, true);
        }

        [Fact]
        public void TheClientUploadPageSendsADatabaseClientToTheInstrument()
        {
            Click(Field<Control>(page, "roundButtonTransferPatients"));
            var upload = Field<TransferPatientsControl>(page, "transferPatientsControl");
            Assert.Same(upload, Field<Control>(page, "contentFrame").Controls.Cast<Control>().Single());

            var clients = Field<ListView>(upload, "listDbPatients");
            ListViewItem shown = clients.Items.Cast<ListViewItem>().Single(item => ((IPatient)item.Tag).LastName == client.LastName);
            shown.Selected = true;
            Field<Button>(upload, "buttonAdd").PerformClick();
            ModalDialog.Answer<Form>(() => Field<Button>(upload, "buttonApply").PerformClick(), message => message.AcceptButton?.PerformClick());

            IDeviceSync instrument = suite.SimulatedHardware.GetInterface<IDeviceSync>();
            instrument.PatientList.Load();
            Assert.Contains(instrument.PatientList.Clients, stored => stored.UniqueId == client.UniqueId && stored.ToString() == "Greta " + client.LastName);
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
