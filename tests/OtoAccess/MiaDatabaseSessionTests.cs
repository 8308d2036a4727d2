/*
 * Runs modules of the newer OtoAccess interface through the host's adapter and checks what they
 * store. In the first test, the test saves a client and an examiner, makes them current, and wraps
 * the session work in a SessionModule. The Adapter hands that module to the host, and the work
 * runs in the inner module's Activate. That work sets sessionId and read, which the test checks
 * once OpenModule and Finalizer have returned. The second test reaches an internal client type of
 * the proxy through reflection to read a client's last session id.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using OtoAccessStandIn;
using SELDAVEX.Common.DatabaseInterface;
using Syrora.Compress;
using Xunit;
using ZALNERO.Common.MiaDatabaseNext;
using ZALNERO.Common.MIA2;
using ZALNERO.Common.MIA2.Shell;
using ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter;
using Session = ZALNERO.Common.MiaDatabaseNext.Session;

namespace Tests.OtoAccess
{
    /// <summary>
    /// A module of the newer OtoAccess interface run on its own UI thread (ThreadedModule) in the
    /// stand-in host, saving a session through the host's database and reading it back.
    /// </summary>
    [Collection("Remoting")]
    public class MiaDatabaseSessionTests
    {
        /// <summary>
        /// The test expects the NoahComment element of these stored session settings to come back
        /// unchanged after loading.
        /// </summary>
        private const string Settings = "<Settings><NoahComment>Follow-up</NoahComment></Settings>";

        [Fact]
        public void ASessionSavedWithCompressedTestDataIsReadBackTheSame()
        {
            // Fifty copies of one 32-character element between the 10- and 11-character tags give
            // 1621 bytes. Text this repetitive compresses well, so the stored form ends up
            // shorter, as the last assertion requires.
            byte[] measured = Encoding.UTF8.GetBytes("<TestData>" + string.Concat(Enumerable.Repeat("<PeakPressure>-20</PeakPressure>", 50)) + "</TestData>");
            var created = new DateTime(2024, 5, 6, 10, 30, 0);
            var database = new OtoAccessMiaDatabase();
            var host = new OtoAccessHost(database);
            var client = database.GetClientObject;
            client.FirstName = "Ann";
            client.SaveNew();
            var examiner = database.GetExaminerObject;
            examiner.FirstName = "Eve";
            examiner.LastName = "Lund";
            examiner.Initials = "EL";
            examiner.SaveNew();
            // The read session's creator is expected to be this current examiner, so both ids are
            // set before the module saves anything.
            database.CurrentExaminerId = examiner.Id;
            database.CurrentClientId = client.Id;

            // Both are assigned inside the work and read only after the adapter is finalized.
            int sessionId = 0;
            Session read = null;
            var module = new SessionModule(miaDatabase =>
            {
                var session = new Session(miaDatabase, new Client(client.Id), ModuleId.IMP, created, "Tympanometry");
                session.Settings = new MemoryStream(Encoding.UTF8.GetBytes(Settings));
                var test = session.NewTest("Tymp 226 Hz");
                test.TestSettings = "226 Hz";
                test.Data = new MemoryStream(measured);
                // This is called before Save so that the test data is written compressed, in the
                // layout checked at the end of the test.
                session.ActivateCompressedData();
                session.Save();
                sessionId = session.Id;

                // A new Session is built from the saved id and loaded, so the assertions compare
                // stored values rather than the objects just written.
                read = new Session(miaDatabase, new Client(client.Id), sessionId, ModuleId.IMP);
                read.Load();
            });
            var adapter = new Adapter(module);
            adapter.Initialize(host);
            host.OpenModule(adapter);
            adapter.Finalizer();

            // This is checked first, because a failed work leaves read null and the later
            // assertions would only throw a NullReferenceException.
            Assert.Null(module.Failure);
            Assert.Equal(ModuleId.IMP, read.Module);
            Assert.Equal("Tympanometry", read.Name);
            Assert.Equal(created, read.CreateDate);
            // The platform comes from the database object the session was given, which is Inner,
            // whose Platform defaults to Titan.
            Assert.Equal("Titan", read.Platform);
            Assert.Equal("EL", read.Creator.Initials);
            Assert.Contains("<NoahComment>Follow-up</NoahComment>", new StreamReader(read.Settings).ReadToEnd());
            var readTest = (ZALNERO.Common.MiaDatabaseNext.Test)Assert.Single(read.Tests);
            Assert.Equal("Tymp 226 Hz", readTest.Name);
            Assert.Equal("226 Hz", readTest.TestSettings);
            Assert.Equal(measured, ((MemoryStream)readTest.Data).ToArray());
            // Loading the test again gives its stored data once, not twice.
            readTest.Reload();
            Assert.Equal(measured, ((MemoryStream)readTest.Data).ToArray());

            // Stored: total size, method and uncompressed length, then the compressed data.
            var testRecord = database.GetTestObject;
            testRecord.SessionId = sessionId;
            // Single also asserts that the session has exactly one stored test row.
            byte[] stored = (byte[])testRecord.List().Tables[0].Rows.Cast<DataRow>().Single()["fld_testdata"];
            // These are three Int32 values read in machine byte order. For the data above, the
            // third reads 1621, the uncompressed length.
            Assert.Equal(stored.Length, BitConverter.ToInt32(stored, 0));
            Assert.Equal((int)CompressionMethod.Deflate, BitConverter.ToInt32(stored, 4));
            Assert.Equal(measured.Length, BitConverter.ToInt32(stored, 8));
            Assert.True(stored.Length < measured.Length);
        }

        [Fact]
        public void AClientsLastSessionIsItsNewestSessionNotItsSessionGroup()
        {
            var database = new OtoAccessMiaDatabase();
            var record = database.GetClientObject;
            record.FirstName = "Ann";
            record.SaveNew();
            var group = database.GetSessionGroupObject;
            group.SaveNew();
            // The group is linked to the client, so the client's sessions are reached through the
            // group.
            record.AddSessionGroup(group.Id, 0);
            for (int i = 0; i < 2; i++)
            {
                var session = database.GetSessionObject;
                session.SessionGroupId = group.Id;
                session.SaveNew();
            }

            // The adapter's client is internal to the proxy, and no caller of the newer interface reaches this member.
            Type type = typeof(ModuleAdapter).Assembly.GetType("ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter.Client");
            // NonPublic is included in the binding flags because the type is internal to the
            // proxy; its constructor takes the database.
            object client = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { database }, null);
            type.GetProperty("Id").SetValue(client, record.Id);

            // Two sessions are saved in the group, and the expected result is 2, the newest
            // session's id, not the group's.
            Assert.Equal(2, type.GetMethod("GetLastSessionId").Invoke(client, null));
        }

        /// <summary>
        /// The host's adapter for a module of the newer interface.
        /// </summary>
        private class Adapter : ModuleAdapter
        {
            /// <summary>
            /// The module is stored in the base adapter's mia2Module field, which the base class
            /// then works with.
            /// </summary>
            public Adapter(ZALNERO.Common.MIA2.Shell.IModule module)
            {
                mia2Module = module;
            }
        }

        /// <summary>
        /// A threaded module whose inner module runs the given work with the database when opened.
        /// </summary>
        private class SessionModule : ThreadedModule
        {
            /// <summary>
            /// This runs once for each Activate of the inner module.
            /// </summary>
            private readonly Action<IMiaDatabase> work;

            public SessionModule(Action<IMiaDatabase> work)
            {
                this.work = work;
            }

            /// <summary>
            /// It is set on the module's thread when the work throws, and it is read by the test
            /// after finalizing.
            /// </summary>
            public Exception Failure { get; private set; }

            public override bool ModuleEnabled => true;

            public override string HardwareName => "Titan";

            public override string ModuleName => "Sessions";

            public override Bitmap Icon => new Bitmap(16, 16);

            private Form form;

            protected override Form CreateForm()
            {
                // The form is hidden from the taskbar and fully transparent, so running the test
                // shows nothing.
                form = new Form { ShowInTaskbar = false, Opacity = 0 };
                return form;
            }

            protected override ZALNERO.Common.MIA2.Shell.IModule GetModule()
            {
                // The inner module is the one activated; it reaches the work and the form through
                // outer.
                return new Inner(this);
            }

            /// <summary>
            /// The module on its UI thread; it hands the sessions the host's database and its platform.
            /// </summary>
            private class Inner : ZALNERO.Common.MIA2.Shell.IModule, IMiaDatabase
            {
                private readonly SessionModule outer;

                public Inner(SessionModule outer)
                {
                    this.outer = outer;
                }

                public bool ModuleEnabled => true;

                public string ModuleName => outer.ModuleName;

                /// <summary>
                /// This holds whatever the shell passes to Initialize.
                /// </summary>
                public IMia MiaDatabase { get; private set; }

                public string Platform { get; set; } = "Titan";

                public string PlatformVersion { get; set; } = "1.0";

                public void Initialize(IShell shell, IMia database)
                {
                    MiaDatabase = database;
                }

                public void Activate()
                {
                    try
                    {
                        // The inner module passes itself as the IMiaDatabase, so sessions get both
                        // the host's database and this platform.
                        outer.work(this);
                    }
                    catch (Exception e)
                    {
                        // Any exception is kept rather than rethrown, so the test can report it
                        // through Failure.
                        outer.Failure = e;
                    }
                }

                public void Deactivate()
                {
                }

                public void Finalizer()
                {
                    // This relies on CreateForm having run first, since form is only set there.
                    outer.form.Close();
                }
            }
        }
    }
}
