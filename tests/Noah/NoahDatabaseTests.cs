using System;
using System.Linq;
using System.Text;
using MimeRen;
using NoahStandIn;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.NoahDatabaseNext;
using Xunit;

namespace Tests.Noah
{
    /// <summary>
    /// The suite's Noah database on the stand-in Noah: the client selected in Noah, and an impedance
    /// session saved as Noah actions and read back.
    /// </summary>
    [Collection("Remoting")]
    public class NoahDatabaseTests
    {
        private const int TitanSuiteModuleId = 0x00160018;

        private const string Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab";

        [Fact]
        public void AnImpedanceSessionIsSavedAsNoahActionsAndReadBack()
        {
            NoahHost.Reset();
            NoahHost.Install("4.30");
            NoahHost.AddClient("Ann", "Lee", new DateTime(1970, 3, 4));
            IDatabase database = NoahDatebaseFactory.Create(null, TitanSuiteModuleId, new EvrovexConfiguration());

            Assert.True(database.IsConnected);
            var patient = (NOAHClient)database.SelectedPatient;
            Assert.Equal("Ann", patient.FirstName);
            Assert.Empty(patient.Sessions);

            var measured = new DateTime(2024, 5, 6, 10, 30, 0);
            ISession session = patient.NewSession("Tympanometry", ModuleId.IMP, measured);
            session.Protocol.Settings = Encoding.UTF8.GetBytes("<Settings xmlns=\"" + Namespace + "\"><NoahComment>Follow-up</NoahComment></Settings>");
            ITest test = session.GetInstance<ITest>();
            test.Name = "Tympanometry";
            test.Settings = "226 Hz";
            test.Data = Encoding.UTF8.GetBytes(TestData());
            session.Save();

            // One impedance action for the left ear, in the suite's name.
            NoahAction action = Assert.Single(NoahHost.Actions);
            Assert.Equal(15, action.DataType.Code);
            Assert.Equal(TitanSuiteModuleId, action.ModuleID);
            Assert.Equal(measured, action.ActionGroup);

            ISession read = Assert.Single(patient.Sessions);
            Assert.Equal(measured, read.CreateDate);
            Assert.Equal("Tympanometry", read.Name);
            ITest readTest = Assert.Single(read.Tests);
            Assert.Equal("Tympanometry", readTest.Name);
            Assert.Equal("226 Hz", readTest.Settings);
            Assert.Contains("<PeakPressure>-20</PeakPressure>", Encoding.UTF8.GetString(readTest.Data));
            Assert.Contains("Follow-up", Encoding.UTF8.GetString(read.Protocol.Settings));
        }

        private static string TestData()
        {
            return "<TestData xmlns=\"" + Namespace + "\"><Data><RecordedData><Settings><TypeSettings><Tympanometry /></TypeSettings></Settings>" +
                "<Measured><XYDataOrigin>TympTestData</XYDataOrigin><EarSide>Left</EarSide><PeakPressure>-20</PeakPressure><Compliance>0.8</Compliance>" +
                "<Volume>1.1</Volume><ProbeFrequency>226</ProbeFrequency><Measurement><XYZData><X>-100</X><Y>0.3</Y><Z>90</Z></XYZData>" +
                "<XYZData><X>-20</X><Y>0.85</Y><Z>90</Z></XYZData><XYZData><X>100</X><Y>0.3</Y><Z>90</Z></XYZData></Measurement></Measured>" +
                "</RecordedData></Data></TestData>";
        }
    }
}
