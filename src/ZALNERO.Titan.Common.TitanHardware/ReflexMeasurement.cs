/*
 * Runs a reflex test on top of ReflexMeasurementBase, starting with ReflexType.ART and AutoStop
 * off. In a live run, Start registers five handlers; it then passes the StartReflexTest command
 * and AutoStart to the base Start. Event_ReflexStart records the stimulus level, and
 * Event_ReflexData emits samples tagged with that level while the stimulus is on.
 * Event_SubReflexDone reports each sub-reflex result through EndOfSubReflex, and Event_ReflexDone
 * ends the measurement. EndInitialize derives the on and off times from Pulsed, so it has to run
 * after Pulsed is set for the timing to match.
 */
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
  internal class ReflexMeasurement : ReflexMeasurementBase, IReflexMeasurement
  {
    /// <summary>
    /// End of the current stimulus window in sample time. Zero means it has not been set yet, and
    /// it is reset at each reflex start and sub-reflex end.
    /// </summary>
    int stimulusOffTimestamp;

    public ReflexMeasurement(TitanHardware hardware)
      : base(hardware)
    {
      reflexType = ReflexType.ART;
      autoStop = false;
    }

    public override int MeasurementId
    {
      get { return 0x00020002; }
    }

    public override Type GetInterfaceType
    {
      get { return typeof(IReflexMeasurement); }
    }

    public override bool GetFeatureSupported(string name)
    {
      return true;
    }

    protected override void Start(IStandardCommunication comm, bool commandLogMode)
    {
      if (!commandLogMode)
      {
        TitanHardware.SetEventReceiver(comm, Events.ReflexStart, Event_ReflexStart);
        TitanHardware.SetEventReceiver(comm, Events.ReflexData, Event_ReflexData);
        TitanHardware.SetEventReceiver(comm, Events.SubReflexDone, Event_SubReflexDone);
        TitanHardware.SetEventReceiver(comm, Events.ReflexDone, Event_ReflexDone);
        TitanHardware.SetEventReceiver(comm, Events.ReflexPressureData, Event_ReflexPressureData);
      }
      Start(comm, Command.StartReflexTest, commandLogMode, AutoStart);
    }

    protected override void Stop(IStandardCommunication comm)
    {
      base.Stop(comm);
      TitanHardware.RemoveEventReceiver(comm, Events.ReflexStart);
      TitanHardware.RemoveEventReceiver(comm, Events.ReflexData);
      TitanHardware.RemoveEventReceiver(comm, Events.SubReflexDone);
      TitanHardware.RemoveEventReceiver(comm, Events.ReflexDone);
      TitanHardware.RemoveEventReceiver(comm, Events.ReflexPressureData);
    }

    public ReflexPulseType ReflexPulseType { get; set; }

    public ReflexType ReflexType
    {
      get { return reflexType; }
      set { reflexType = value; }
    }

    public bool ForcedStart
    {
      get { return forcedstart; }
      set { forcedstart = value; }
    }

    public double TympLevel
    {
      get { return probeLevel; }
      set
      {
        // The probe level must lie between 0 and 120 inclusive; LevelIncrement, StartLevel and
        // MaxLevel keep the same bounds.
        if (value < 0)
          throw new ArgumentOutOfRangeException();
        if (value > 120)
          throw new ArgumentOutOfRangeException();
        probeLevel = value;
      }
    }

    public double LevelIncrement
    {
      get { return levelIncrement; }
      set
      {
        if (value < 0)
          throw new ArgumentOutOfRangeException();
        if (value > 120)
          throw new ArgumentOutOfRangeException();
        levelIncrement = value;
      }
    }

    public double StartLevel
    {
      get { return startLevel; }
      set
      {
        if (value < 0)
          throw new ArgumentOutOfRangeException();
        if (value > 120)
          throw new ArgumentOutOfRangeException();
        startLevel = value;
      }
    }

    public double MaxLevel
    {
      get { return maxLevel; }
      set
      {
        if (value < 0)
          throw new ArgumentOutOfRangeException();
        if (value > 120)
          throw new ArgumentOutOfRangeException();
        maxLevel = value;
      }
    }

    public bool AutoStart { get; set; }
    public bool AutoStop
    {
      get { return autoStop; }
      set { autoStop = value; }
    }

    public AutoReflexSensitivity Sensitivity
    {
      get { return sensitivity; }
      set { sensitivity = value; }
    }

    public int SensitivityValue
    {
      // Reads back the numeric value of the sensitivity enum; setting throws.
      get { return (int)sensitivity; }
      set { throw new NotSupportedException("SensitivityValue is not supported by Titan"); }
    }

    public void EndInitialize()
    {
      // Example: pulsed mode gives 1500 on and 1500 off, and continuous mode gives 750 for each.
      if (Pulsed)
        OnTime = OffTime = 1500;
      else
        OnTime = OffTime = 750;
    }

    public bool DriftCompensation
    {
      get { return driftCompensation != PressureDriftCompensation.None; }
      set { driftCompensation = value ? PressureDriftCompensation.FirstSubReflexNegative : PressureDriftCompensation.None; }
    }
    public bool ConfirmReflex
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }
    public void Halt()
    {
      throw new NotSupportedException();
    }
    public event NewReflexMeasurementDelegate NewMeasurement;
    public event Action<int, double, double, double> CompliancePhaseMeasured = delegate { };

    public event EndOfSubReflexDelegate EndOfSubReflex;

    public event ReflexPressureLevelDelegate ReflexPressureLevel;

    public event Action<double> ActualPressureMeasured = delegate { };

    public event Action<double, double> BaseComplianceMeasured = delegate { };

    protected override void SendNewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
    {
      if (NewMeasurement != null)
        NewMeasurement(time, impedance, stimulusLevel, pressureLevel);
    }

    protected override void SendAuxLevel(double level, double deflectionValue)
    {
      // Called by the base class. A nonzero level is reported as valid, and 0 is passed where the
      // extended pressure would go.
      if (EndOfSubReflex != null)
        EndOfSubReflex(level != 0, deflectionValue, 0);
    }

    private void Event_ReflexStart(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // The level arrives in tenths, so a word of 900 gives 90.0.
      currentLevel = parameters.ReadUInt16() / 10.0;
      stimulusOffTimestamp = 0;
      ushort startError = parameters.ReadUInt16();
      // Unlike the latency test, the start is reported before an error ends the measurement, and
      // every nonzero code maps to -1.
      SendReflexStart(currentLevel, parameters.ReadInt16());
      if (startError != 0)
        MeasurementEnded((ErrorCode)(-1));
    }

    private void Event_ReflexData(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      if (NewMeasurement == null)
        return;
      // Pulsed events carry one sample and continuous events five, each holding a time, an
      // impedance and a pressure.
      int count = Pulsed ? 1 : 5;

      for (int i = 0; i < count; i++)
      {
        int time = parameters.ReadUInt16();
        short impedance = parameters.ReadInt16();
        double pressure = parameters.ReadInt16();
        if (impedance != NoData)
        {
          double admittance = impedance / 1000.0;
          // The window check is strict here: if the first valid sample is at 1000 with OnTime 750,
          // the end is 1750, and a sample at exactly 1750 gets level 0.
          if (stimulusOffTimestamp == 0)
            stimulusOffTimestamp = time + OnTime;
          if (NewMeasurement != null)
            NewMeasurement(time, admittance, time < stimulusOffTimestamp ? currentLevel : 0, pressure);
        }
      }
    }

    private void Event_SubReflexDone(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // With no subscriber the handler returns before clearing stimulusOffTimestamp, so the old
      // window holds until the next reflex start.
      if (EndOfSubReflex == null)
        return;

      stimulusOffTimestamp = 0;
      // Payload order: validity, an ignored word, deflection in thousandths, then the extended
      // pressure.
      double validity = parameters.ReadUInt16();
      parameters.ReadInt16(); // skip
      double deflectionValue = parameters.ReadInt16() / 1000.0;
      double extTymp = parameters.ReadInt16(); 			// extended tymp pressure of last stimulus

      EndOfSubReflex(validity != 0, deflectionValue, extTymp);
    }

    private void Event_ReflexDone(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      MeasurementEnded(ErrorCode.MEAS_NO_ERROR);
    }

    private void Event_ReflexPressureData(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // Pressure is passed on as the raw signed word.
      double pressure = parameters.ReadInt16();
      if (ReflexPressureLevel != null)
        ReflexPressureLevel(pressure);
    }
  }
}
