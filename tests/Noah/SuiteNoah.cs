using System;
using System.Linq;
using MimeRen;
using NoahStandIn;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;
using Xunit;

namespace Tests.Noah
{
    /// <summary>
    /// The suite's Noah database on the stand-in Noah, as the module session tests use it.
    /// </summary>
    internal static class SuiteNoah
    {
        private const int TitanSuiteModuleId = 0x00160018;

        /// <summary>
        /// The client selected in Noah as the suite's Noah database gives it; newNoah starts Noah
        /// with one client, else the database is opened again on what Noah holds.
        /// </summary>
        public static IPatient Client(bool newNoah = true)
        {
            return Database(newNoah).SelectedPatient;
        }

        public static IDatabase Database(bool newNoah = true)
        {
            if (newNoah)
            {
                NoahHost.Reset();
                NoahHost.Install("4.30");
                NoahHost.AddClient("Ann", "Lee", new DateTime(1970, 3, 4));
            }

            IDatabase database = NoahDatebaseFactory.Create(null, TitanSuiteModuleId, new EvrovexConfiguration());
            Assert.True(database.IsConnected);
            return database;
        }

        /// <summary>
        /// The data type codes of the measurement actions Noah holds (journal entries left out).
        /// </summary>
        public static short[] MeasurementDataTypes()
        {
            return NoahHost.Actions.Where(action => action.DataType.Code != 256).Select(action => action.DataType.Code).ToArray();
        }
    }
}
