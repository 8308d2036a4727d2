using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// A test's data arrived: the data, and the number of points passed so far for the current ear.
    /// </summary>
    public delegate void DataHandler(TestData data, int totalPassedCount);
}
