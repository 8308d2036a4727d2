using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.SuiteCommon.SuiteLogic.Helpers;
using ZALNERO.SuiteCommon.SuiteLogic.Settings;
using ZALNERO.SuiteCommon.SuiteUi.PasswordProtection;
using ZALNERO.Titan.Suite;
using ZALNERO.Titan.Suite.UI;

namespace Tests.Suite
{
    public class ClientSearchTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ClientSearchTests-" + Guid.NewGuid().ToString("N"));

        private readonly SAInterface database;

        public ClientSearchTests()
        {
            database = new SAInterface(folder);
            AddClient("Anna", "Berg", "Main Street 4", "A-17");
            AddClient("Joanna", "Holm", "Lake Road 9", "B-2");
            AddClient("Peter", "Annersen", "Hill 1", "C-33");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private IPatient AddClient(string firstName, string lastName, string address, string id)
        {
            IPatient client = database.GetInstance<IPatient>();
            client.FirstName = firstName;
            client.LastName = lastName;
            client.Address = address;
            client.SocialSecurityNumber = id;
            client.Save(true);
            return client;
        }

        private ClientSearch LoadedSearch()
        {
            var search = new ClientSearch(database);
            search.LoadList();
            return search;
        }

        /// <summary>
        /// The MAIN tab's ClientUpload page as the suite's main control joins it: its MainLogic
        /// given the database, then the suite's page told the suite is loaded.
        /// </summary>
        [Fact]
        public void ClientUploadListsTheDatabasesClientsItsSearchFinds()
        {
            var configuration = new TEOAE.TestConfiguration(folder);
            var settings = new SuiteSetting(configuration);
            var suite = new MainLogic(new TitanConfiguration.HardwareCreator(), new HardwareId[0], configuration, settings, new PasswordProtection(settings.Password));
            suite.Database = database;
            using (var page = new ServiceControl(suite))
            {
                page.mainLogic_SuiteLoaded(null, null);
                var clientUpload = (TransferPatientsControl)Field(page, "transferPatientsControl");
                ((TextBox)Field(clientUpload, "textBoxSearchText")).Text = "ann";

                var found = (ListView)Field(clientUpload, "listDbPatients");
                Assert.Equal(new[] { "Annersen" }, found.Items.Cast<ListViewItem>().Select(item => item.Text));
            }
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void AFieldSearchFindsThePartInAnyCase()
        {
            Assert.Equal(new[] { "Anna", "Joanna" }, LoadedSearch().Search("ANN", Match.FirstName).Select(client => client.FirstName).OrderBy(name => name));
        }

        [Fact]
        public void AnyLooksInEveryFieldAndListsAClientOnce()
        {
            IPatient[] found = LoadedSearch().Search("ann", Match.Any);

            Assert.Equal(new[] { "Annersen", "Berg", "Holm" }, found.Select(client => client.LastName).OrderBy(name => name));
        }

        [Fact]
        public void EveryTermOfAMultiSearchMustMatch()
        {
            Assert.Equal("Holm", LoadedSearch().MultiSearch("ann  jo", Match.FirstName).Single().LastName);
            Assert.Empty(LoadedSearch().MultiSearch("   ", Match.FirstName));
        }

        [Fact]
        public void TheUniqueIdMustMatchWhole()
        {
            IPatient added = AddClient("Eva", "Lund", "Bay 2", "D-4");
            ClientSearch search = LoadedSearch();

            Assert.Equal(added.UniqueId, search.Search(added.UniqueId.ToString().ToUpper(), Match.UniqueId).Single().UniqueId);
            Assert.Empty(search.Search(added.UniqueId.ToString().Substring(0, 8), Match.UniqueId));
        }

        [Fact]
        public void TheListIsReadInPagesUntilTheDatabaseTotal()
        {
            for (int i = 0; i < 150; i++)
            {
                AddClient("First" + i, "Last" + i, "Street", "X" + i);
            }

            ClientSearch search = LoadedSearch();

            Assert.Equal(153, search.AllClients.Length);
            Assert.Equal(153, search.AllClients.Select(client => client.UniqueId).Distinct().Count());
            Assert.Equal(153, search.ClientsWithoutData.Count());
        }

        [Fact]
        public void NothingIsFoundBeforeTheListIsLoadedAndACombinedFieldIsRefused()
        {
            var search = new ClientSearch(database);
            Assert.Empty(search.Search("anna", Match.FirstName));
            Assert.False(search.SupportsSearch(Match.FirstName));

            search.LoadList();
            Assert.True(search.SupportsSearch(Match.FirstName | Match.Zip));
            Assert.Throws<ArgumentException>(() => search.Search("anna", Match.FirstName | Match.LastName));
        }
    }
}
