/*
 * Exercises SAInterface, the standalone database, on a temporary folder per test. A client with a
 * session, protocol settings and a test, saved by one instance, is read back whole by a second
 * instance on the same folder. Find matches in any case across names and ID, sorts by last name,
 * pages by start and count and reports the total. A deleted session is gone for a new instance,
 * and an exported session keeps accented letters. Dispose removes the folder only if a test made
 * it.
 */
using System;
using System.IO;
using System.Linq;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;

namespace Tests.Suite
{
    public class StandaloneDatabaseTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SAInterfaceTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Every client gets the same birth date; the saved client is returned so that sessions can
        /// be made from it through GetInstance.
        /// </summary>
        private IPatient AddClient(IDatabase database, string firstName, string lastName, string id)
        {
            IPatient client = database.GetInstance<IPatient>();
            client.FirstName = firstName;
            client.LastName = lastName;
            client.SocialSecurityNumber = id;
            client.BirthDate = new DateTime(1980, 5, 17);
            client.Save(true);
            return client;
        }

        [Fact]
        public void AClientAndItsSessionSavedInOneRunAreFoundByTheNextOnTheSameFolder()
        {
            IDatabase first = new SAInterface(folder);
            IPatient client = AddClient(first, "Anna", "Berg", "A-17");
            ISession session = client.GetInstance<ISession>();
            session.ModuleId = ModuleId.IMP.ToGuid();
            session.Protocol.Settings = new byte[] { 1, 2, 3 };
            ITest test = session.GetInstance<ITest>();
            test.Name = "Tymp";
            test.EarSideId = 2;
            test.Data = new byte[] { 9, 8, 7 };
            session.Save(true);

            // A new instance on the same folder, so that what the first instance saved has to be
            // found through the folder.
            IDatabase second = new SAInterface(folder);
            // Empty search text, start 0 and a count of 100; total receives the number of all
            // matches, not only those returned.
            IPatient found = second.Find<IPatient>("", 0, 100, out int total).Single();

            Assert.Equal(1, total);
            Assert.Equal(client.UniqueId, found.UniqueId);
            Assert.Equal("Berg", found.LastName);
            Assert.Equal(new DateTime(1980, 5, 17), found.BirthDate);
            ISession foundSession = found.Sessions.Single();
            Assert.Equal(ModuleId.IMP, foundSession.ModuleId.ToModuleIdEnum());
            Assert.Equal(session.CreateDate, foundSession.CreateDate);
            Assert.Equal(new byte[] { 1, 2, 3 }, foundSession.Protocol.Settings);
            ITest foundTest = foundSession.Tests.Single();
            Assert.Equal("Tymp", foundTest.Name);
            Assert.Equal(2, foundTest.EarSideId);
            Assert.Equal(new byte[] { 9, 8, 7 }, foundTest.Data);
        }

        [Fact]
        public void FindMatchesAnyCaseInNamesAndIdSortsByNameAndPages()
        {
            IDatabase database = new SAInterface(folder);
            AddClient(database, "Carl", "Olsen", "X-1");
            AddClient(database, "Bodil", "Andersen", "X-2");
            AddClient(database, "Eva", "Holm", "Y-3");

            // "x-" matches the IDs "X-1" and "X-2" in any case, and the results come sorted by
            // last name, so Andersen comes before Olsen, while Holm (Y-3) is left out.
            Assert.Equal(new[] { "Andersen", "Olsen" }, database.Find<IPatient>("x-", 0, 10, out int matching).Select(client => client.LastName));
            Assert.Equal(2, matching);
            // Empty text matches all three clients, sorted as Andersen, Holm, Olsen; start 1 with
            // count 1 returns only Holm, while the total stays 3.
            Assert.Equal(new[] { "Holm" }, database.Find<IPatient>("", 1, 1, out int all).Select(client => client.LastName));
            Assert.Equal(3, all);
            // No match gives an empty page and a total of 0.
            Assert.Empty(database.Find<IPatient>("ANNA", 0, 10, out int none));
            Assert.Equal(0, none);
        }

        [Fact]
        public void ADeletedSessionIsGoneInTheNextRun()
        {
            var database = new SAInterface(folder);
            IPatient client = AddClient(database, "Anna", "Berg", "A-17");
            var kept = (SASession)client.GetInstance<ISession>();
            kept.Save(true);
            var deleted = (SASession)client.GetInstance<ISession>();
            // One minute later than the kept session, so that the check below can tell the two
            // sessions apart by CreateDate.
            deleted.CreateDate = kept.CreateDate.AddMinutes(1);
            deleted.Save(true);

            deleted.Delete();

            // A new instance reads the folder, so the deletion must have reached what is stored
            // there.
            IPatient found = new SAInterface(folder).Find<IPatient>("", 0, 10, out _).Single();
            Assert.Equal(kept.CreateDate, found.Sessions.Single().CreateDate);
        }

        [Fact]
        public void AnExportedSessionKeepsTheAccentedLettersOfTheClientsName()
        {
            var database = new SAInterface(folder);
            // The accented ë and ü must survive the export.
            IPatient client = AddClient(database, "Zoë", "Müller", "A-17");
            ISession session = client.GetInstance<ISession>();
            session.ModuleId = ModuleId.IMP.ToGuid();
            session.Save(true);
            string file = Path.Combine(folder, "export.xml");

            ZALNERO.SuiteCommon.SuiteLogic.Tools.ExportSession(database, session, file);

            // The test passes only if the exported file, read back as text, still spells Müller.
            Assert.Contains("Müller", File.ReadAllText(file));
        }
    }
}
