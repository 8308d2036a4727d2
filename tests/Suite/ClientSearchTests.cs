/*
 * Tests client search over a standalone database created in a fresh temp folder for each test
 * instance; xUnit makes a new instance per test. The constructor saves three clients in which
 * "ann" appears in different fields, and Dispose deletes the folder. Each test builds a
 * ClientSearch and calls LoadList to read the clients before searching. It searches by one field,
 * across all fields, by several terms, or by unique id. One test instead opens the suite's client
 * upload page in a program domain of its own and types into its search box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;
using ZALNERO.SuiteCommon.SuiteLogic.Helpers;
using ZALNERO.Titan.Suite;

namespace Tests.Suite
{
    public class ClientSearchTests : IDisposable
    {
        /// <summary>
        /// The "N" format leaves no hyphens in the folder name, and the Guid keeps each instance's
        /// database separate.
        /// </summary>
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

        /// <summary>
        /// A search finds nothing until LoadList has run;
        /// NothingIsFoundBeforeTheListIsLoadedAndACombinedFieldIsRefused depends on that.
        /// </summary>
        private ClientSearch LoadedSearch()
        {
            var search = new ClientSearch(database);
            search.LoadList();
            return search;
        }

        /// <summary>
        /// The MAIN tab's ClientUpload page on the suite given the database, in a domain of its own on
        /// the suite's settings folder, which is left as found.
        /// </summary>
        [Fact]
        public void ClientUploadListsTheDatabasesClientsItsSearchFinds()
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(ClientSearchTests), nameof(SearchOnThePage));
            }
        }

        /// <summary>
        /// Static because ProgramDomain.Run calls it by name inside the new domain. It builds its
        /// own instance there, so the clients exist in that domain's database.
        /// </summary>
        private static void SearchOnThePage()
        {
            using (var test = new ClientSearchTests())
            {
                // A client is selected before the suite opens on the database.
                test.database.SelectedPatient = (SAPatient)test.LoadedSearch().AllClients.First();
                using (var suite = new SuiteOnScreen(test.database))
                {
                    SuiteOnScreen.Click(SuiteOnScreen.Field<Control>(suite.Page, "roundButtonTransferPatients"));
                    var clientUpload = SuiteOnScreen.Field<TransferPatientsControl>(suite.Page, "transferPatientsControl");
                    // Setting Text filters the page's list. Its items show the last name, and only
                    // the one client asserted below must remain.
                    SuiteOnScreen.Field<TextBox>(clientUpload, "textBoxSearchText").Text = "ann";

                    var found = SuiteOnScreen.Field<ListView>(clientUpload, "listDbPatients");
                    Assert.Equal(new[] { "Annersen" }, found.Items.Cast<ListViewItem>().Select(item => item.Text));
                }
            }
        }

        [Fact]
        public void AFieldSearchFindsThePartInAnyCase()
        {
            // "ANN" matches lowercase text and also matches inside a name, not only at its start.
            Assert.Equal(new[] { "Anna", "Joanna" }, LoadedSearch().Search("ANN", Match.FirstName).Select(client => client.FirstName).OrderBy(name => name));
        }

        [Fact]
        public void AnyLooksInEveryFieldAndListsAClientOnce()
        {
            // Each of the three clients contains "ann" in some field and must appear once, so each
            // last name is expected exactly once.
            IPatient[] found = LoadedSearch().Search("ann", Match.Any);

            Assert.Equal(new[] { "Annersen", "Berg", "Holm" }, found.Select(client => client.LastName).OrderBy(name => name));
        }

        [Fact]
        public void EveryTermOfAMultiSearchMustMatch()
        {
            // The double space still splits into two terms. Only the first name that contains both
            // "ann" and "jo" passes, and input that is only spaces yields no terms and no results.
            Assert.Equal("Holm", LoadedSearch().MultiSearch("ann  jo", Match.FirstName).Single().LastName);
            Assert.Empty(LoadedSearch().MultiSearch("   ", Match.FirstName));
        }

        [Fact]
        public void TheUniqueIdMustMatchWhole()
        {
            IPatient added = AddClient("Eva", "Lund", "Bay 2", "D-4");
            ClientSearch search = LoadedSearch();

            // The id in upper case still matches, but its first 8 characters do not: only the
            // whole id counts.
            Assert.Equal(added.UniqueId, search.Search(added.UniqueId.ToString().ToUpper(), Match.UniqueId).Single().UniqueId);
            Assert.Empty(search.Search(added.UniqueId.ToString().Substring(0, 8), Match.UniqueId));
        }

        [Fact]
        public void TheListIsReadInPagesUntilTheDatabaseTotal()
        {
            for (int i = 0; i < 150; i++)
            {
                // 150 more clients plus the constructor's 3 gives the 153 expected below.
                AddClient("First" + i, "Last" + i, "Street", "X" + i);
            }

            ClientSearch search = LoadedSearch();

            Assert.Equal(153, search.AllClients.Length);
            // Distinct ids show that no client was read twice while the list was read in pages.
            Assert.Equal(153, search.AllClients.Select(client => client.UniqueId).Distinct().Count());
            // None of these clients has sessions, so all 153 count as clients without data.
            Assert.Equal(153, search.ClientsWithoutData.Count());
        }

        [Fact]
        public void NothingIsFoundBeforeTheListIsLoadedAndACombinedFieldIsRefused()
        {
            var search = new ClientSearch(database);
            Assert.Empty(search.Search("anna", Match.FirstName));
            // Before LoadList even a single field is reported as unsupported.
            Assert.False(search.SupportsSearch(Match.FirstName));

            search.LoadList();
            Assert.True(search.SupportsSearch(Match.FirstName | Match.Zip));
            // FirstName combined with Zip is supported, but FirstName combined with LastName is
            // refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => search.Search("anna", Match.FirstName | Match.LastName));
        }
    }
}
