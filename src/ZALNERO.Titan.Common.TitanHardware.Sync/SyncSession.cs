/*
 * Wraps one protocol's module id, setup XML and side as a session whose tests turn a device's
 * binary data into measurements. SyncSession hands a single BinaryReader to each of its tests in
 * list order, so all tests share that reader. Each SyncTest passes the reader and its measurement
 * array to the device, so SetHardwareMeasurements should run before processing. TestSetup keeps
 * measurements that the device writes out as a setup stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class SyncSession : ISession
    {
        private XmlElement sessionXml;
        private ModuleId moduleId;
        private Side side;
        private List<ITestData> testList = new List<ITestData>();

        public SyncSession(IProtocol protocol, Side side)
        {
            moduleId = protocol.ModuleId;
            sessionXml = protocol.Setup;
            this.side = side;
        }

        public ModuleId ModuleId => moduleId;

        public Side Side => side;

        public XmlElement Setup => sessionXml;

        public IList<ITestData> TestData => testList;

        /// <exception cref="FileParserException"></exception>
        /// <exception cref="System.IO.InvalidDataException">If the data inside the file does not match the sessions test data objects.</exception>
        public void ProcessHardwareData(DeviceSync device, BinaryReader reader)
        {
            // A null reader makes this a silent no-op instead of an error.
            if (reader is null) return;

            // The cast means any list entry that is not a SyncTest throws InvalidCastException.
            foreach (SyncTest test in testList)
                test.ProcessHardwareData(device, reader);
        }
    }

    internal class SyncTest : ITestData
    {
        private int testId;
        private int measurementCount;
        /// <summary>
        /// Stays null until SetHardwareMeasurements is called, and is then handed to the device
        /// unchanged.
        /// </summary>
        private IMeasurement[] measurements;
        private Stream dataStream = new MemoryStream();

        public SyncTest(int id, int measurementCount)
        {
            testId = id;
            this.measurementCount = measurementCount;
        }

        /// <exception cref="FileParserException"></exception>
        /// <exception cref="System.IO.InvalidDataException">If the data inside the file does not match the sessions test data objects.</exception>
        public void ProcessHardwareData(DeviceSync device, BinaryReader reader) => device.ProcessHardwareData(reader, measurements);

        public int TestId => testId;

        public int HardwareMeasurementsCount => measurementCount;

        /// <summary>
        /// With the command <see cref="IDevice.ReadMeasurements(ITestSetup)"/> the hardware will update the measurements accordingly.
        /// </summary>
        /// <param name="measurements">See <see cref="HardwareMeasurementsCount"/> how many measurements are expected.</param>
        public void SetHardwareMeasurements(params IMeasurement[] measurements)
        {
            // The array length must equal the count given at construction: with measurementCount
            // 3, passing two measurements throws and keeps the old array.
            if (measurementCount != measurements.Length)
                throw new ArgumentException($"Invalid number of measurements, {measurementCount} excepted, got {measurements.Length}");
            this.measurements = measurements;
        }
    }


    internal class TestSetup : ITestSetup
    {
        private int id;
        private Stream setupStream = new MemoryStream();
        /// <summary>
        /// Starts empty so MeasurementsCount is 0 before any measurements are set.
        /// </summary>
        private IMeasurement[] measurements = new IMeasurement[0];

        public TestSetup(int id) => this.id = id;

        public Stream SetupStream => setupStream;

        public int MeasurementsCount => measurements.Length;

        /// <exception cref="FileParserException"></exception>
        /// <exception cref="NotSupportedException"></exception>
        public void WriteSetup(DeviceSync device, Stream stream) => device.WriteSetup(stream, measurements);

        public int Id => id;

        /// <summary>
        /// Unlike SyncTest, any number of measurements is accepted and the old array is replaced.
        /// </summary>
        public void SetHardwareMeasurements(params IMeasurement[] measurements) => this.measurements = measurements;
    }
}
