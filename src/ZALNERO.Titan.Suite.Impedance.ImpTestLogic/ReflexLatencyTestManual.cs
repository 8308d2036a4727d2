/*
 * Handles the manual-flow steps of the reflex latency test. These give the stored reflex threshold
 * of the current row and resume a run after a pause, checking the warning level. They also skip a
 * row or end the test, and move on to the next row once a sub test ends.
 */
using System;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
  public partial class ReflexLatencyTest
  {
    /// <summary>
    /// Returns the stored reflex for the current row, or 0 when idle or when none was found, in
    /// which case GetDetectedReflex gives -1.
    /// </summary>
    public int GetReflexThreshold()
    {
      if (measurementCounter != -1)
      {
        int reflexValue = LogicManager.Instance().
        GetDetectedReflex(earSide,
        testSettings.SubReflexSettingsList[
        measurementCounter].Output,
        testSettings.SubReflexSettingsList[
        measurementCounter].Stimulus,
        TestStopCriteria.RunAvgAndSigLevel,
        5,
        80
        );

        if (reflexValue != -1)
          return reflexValue;
        else
          return 0;
      }
      else
        return 0;
    }

    /// <summary>
    /// After a pause from RunTest, the measurement starts unless a warning level is set and
    /// manualReflexLevel reaches it. In that case the warning is shown instead.
    /// </summary>
    public override void ContinueTest()
    {
      if (validateValueBeforeContinue)
      {
        validateValueBeforeContinue = false;
        if (testSettings.ShowWarningLevel != 0)
        {
          if (manualReflexLevel >= testSettings.ShowWarningLevel)
            testObserver.ShowWarning(measurementCounter, "", manualReflexLevel);
          else
            Run();
        }
        else
          Run();
      }
      else
        Run();
    }

    /// <summary>
    /// On the last row the test ends with index -1. Otherwise only the current sub test is reported
    /// as done.
    /// </summary>
    public override void NotContinueTest(int subIndex)
    {
      if ((measurementCounter + 1) == testSettings.
        SubReflexSettingsList.Count)
      {
        measurementCounter = -1;
        testObserver.TestDone(testIndex, measurementCounter);
      }
      else
      {
        testObserver.SubTestDone(measurementCounter);
      }
    }

    public override void EndOfSubTest(int testId)
    {
      RunTest();
    }
  }
}
