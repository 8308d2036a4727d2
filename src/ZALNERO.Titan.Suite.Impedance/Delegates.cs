/*
 * Declares callback signatures with no return value. Two take no arguments. The rest pass an int
 * level or test id, an AgeCategory from the imported Enums namespace, a Test instance, a double
 * reading, or a bool result, and some take nothing.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;



namespace ZALNERO.Titan.Suite.Impedance
{
    public delegate void LicenseChangeDelegate();
    public delegate void LostConnection();
};
namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public delegate void StartLevelDelegate(int startPressureLevel);
    public delegate void NewLevelDelegate(int pressureLevel);
    public delegate void EndOfTest(int testId);
    public delegate void AllTestsStoped();
    public delegate void ProtocolEnded();
    public delegate void AgeCategoryChanged(AgeCategory age);
    public delegate void TestHasStoppedDe();

    public delegate void NewManualPressureDelegate(Test tympTest);

    public delegate void NewVolumeData(double value);

    public delegate void EndOfCalibrationVerificationTestDelegate(bool result);

}
