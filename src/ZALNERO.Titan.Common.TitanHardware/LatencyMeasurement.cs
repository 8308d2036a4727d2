/*
 * Runs a reflex latency test on top of ReflexMeasurementBase. The constructor fixes timing and
 * detection defaults. In a live run, Start registers five event handlers; it then picks the start
 * level, maximum level and reflex type from AutomaticLevelSearch, and hands off to the base Start
 * with the latency command. Event_ReflexStart records the stimulus level and ends the measurement
 * on a reported error. Event_ReflexData turns samples into NewReflexMeasurement calls tagged with
 * that level while the stimulus is on, and Event_ReflexLatencyDone raises the latency and ends the
 * measurement.
 */
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
  internal class LatencyMeasurement : ReflexMeasurementBase, ILatencyMeasurement
  {
    public LatencyMeasurement(TitanHardware hardware)
      : base(hardware)
    {
      // These are inherited fields. OnTime is also what Duration reads and writes, and it sets how
      // long samples are tagged with the stimulus level in Event_ReflexData.
      levelIncrement = 5;
      OnTime = 500;
      OffTime = 10;
      driftCompensation = PressureDriftCompensation.None;
      sensitivity = ZALNERO.Common.GeneralHardware.Impedance.AutoReflexSensitivity.VERY_SENSITIVE;
      autoStop = true;
      probeLevel = 85;
    }

    public override int MeasurementId
    {
      get { return 0x00020004; }
    }

    public override Type GetInterfaceType
    {
      get { return typeof(ILatencyMeasurement); }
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
        TitanHardware.SetEventReceiver(comm, Events.ReflexLatency, Event_ReflexLatencyDone);
        TitanHardware.SetEventReceiver(comm, Events.ReflexPressureData, Event_ReflexPressureData);
      }
      // With automatic search the base receives StartSearchLevel and MaxSearchLevel; otherwise it
      // receives the fixed Level, with maxLevel zeroed.
      if (automaticLevelSearch)
      {
        startLevel = startSearchLevel;
        maxLevel = maxSearchLevel;
      }
      else
      {
        startLevel = level;
        maxLevel = 0;
      }

      // A live automatic search uses WHB_LEV, while command-log mode records plain WHB even when
      // searching.
      if (automaticLevelSearch)
      {
        if (commandLogMode)
          reflexType = ReflexType.WHB;
        else
          reflexType = ReflexType.WHB_LEV;
      }
      else
        reflexType = ReflexType.WHB;
      // autoRun defaults to true for this test, so automatic start is requested unless AutoStart
      // is turned off.
      Start(comm, Command.StartReflexLatencyTest, commandLogMode, autoRun);
    }

    protected override void Stop(IStandardCommunication comm)
    {
      base.Stop(comm);
      TitanHardware.RemoveEventReceiver(comm, Events.ReflexStart);
      TitanHardware.RemoveEventReceiver(comm, Events.ReflexData);
      TitanHardware.RemoveEventReceiver(comm, Events.SubReflexDone);
      TitanHardware.RemoveEventReceiver(comm, Events.ReflexLatency);
      TitanHardware.RemoveEventReceiver(comm, Events.ReflexPressureData);
    }
    
    public double TympLevel
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    public bool ForcedStart
    {
      get { return forcedstart; }
      set { forcedstart = value; }
    }

    public bool AutomaticLevelSearch
    {
      get { return automaticLevelSearch; }
      set { automaticLevelSearch = value; }
    }

    public double StartSearchLevel
    {
      get { return startSearchLevel; }
      set
      {
        // Start and maximum search levels, like Level, must lie between 0 and 120 inclusive.
        if (value < 0)        
          throw new ArgumentOutOfRangeException();
        if (value > 120)        
          throw new ArgumentOutOfRangeException();
        startSearchLevel = value;
      }
    }

    public double MaxSearchLevel
    {
      get { return maxSearchLevel; }
      set
      {
        if (value < 0)        
          throw new ArgumentOutOfRangeException();
        if (value > 120)        
          throw new ArgumentOutOfRangeException();
        maxSearchLevel = value;
      }
    }

    public double SearchWarningLevel
    {
      get { return warningLevel; }
      set
      {
        // Only a lower bound of 0 is enforced for the warning level.
        if (value < 0)
          throw new ArgumentOutOfRangeException();
        warningLevel = value;
      }
    }
    
    public double Level
    {
      get { return level; }
      set
      {
        if (value < 0)        
          throw new ArgumentOutOfRangeException();
        if (value > 120)        
          throw new ArgumentOutOfRangeException();
        level = value;
      }
    }

    public int Duration
    {
      get { return OnTime; }
      set
      {
        // Duration maps onto OnTime and must lie between 250 and 30000; the constructor's default
        // of 500 is inside that range.
        if (value < 250)
          throw new ArgumentOutOfRangeException();
        if (value > 30000)
          throw new ArgumentOutOfRangeException();
        OnTime = value;
      }
    }

    IReflexDisplay ILatencyMeasurement.DisplayOptions
    {
      get { return DisplayOptions; }
    }

    public event NewLatencyMeasurementDelegate NewMeasurement;
    public int MeasurementCount
    {
      // MeasurementCount and MeasurementPause are fixed at 1 and 0; setting either throws.
      get { return 1; }
      set { throw new NotSupportedException("MeasurementCount is not supported by Titan"); }
    }

    public int MeasurementPause
    {
      get { return 0; }
      set { throw new NotSupportedException("MeasurementPause is not supported by Titan"); }
    }
    public bool DriftCompensation
    {
      // Any compensation mode other than None reads as true, and setting true always stores
      // FirstSubReflexNegative.
      get { return driftCompensation != PressureDriftCompensation.None; }
      set { driftCompensation = value ? PressureDriftCompensation.FirstSubReflexNegative : PressureDriftCompensation.None; }
    }
    public event NewReflexMeasurementDelegate NewReflexMeasurement;
    
    public event ReflexPressureLevelDelegate ReflexPressureLevel;

    protected override void SendNewMeasurement(int time, double impedance, double stimulusLevel, double pressureLevel)
    {
      if (NewReflexMeasurement != null)
        NewReflexMeasurement(time, impedance, stimulusLevel, pressureLevel);
    }

    /// <summary>
    /// The level from the base class is raised as NewMeasurement, and the deflection value is
    /// dropped.
    /// </summary>
    protected override void SendAuxLevel(double level, double deflectionValue)
    {
      if (NewMeasurement != null)
        NewMeasurement(level);
    }

    private void Event_ReflexStart(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // The level arrives in tenths, so a word of 855 gives 85.5. Resetting stimulusOffTimestamp
      // lets the next valid sample open a new stimulus window.
      currentLevel = parameters.ReadUInt16() / 10.0;
      stimulusOffTimestamp = 0;
      int errorCode = parameters.ReadUInt16();
      // Codes 1 and 2 map to specific errors and any other nonzero code to -1. SendReflexStart
      // still runs after MeasurementEnded and reads the remaining word.
      switch (errorCode)
      {
        case 0: break;
        case 1: MeasurementEnded(ErrorCode.ERR_MEAS_MAXLEVEL_OVERLOAD); break;
        case 2: MeasurementEnded(ErrorCode.ERR_MEAS_RESPONSE_TOO_LOW); break;
        default: MeasurementEnded((ErrorCode)(-1)); break;
      }
      SendReflexStart(currentLevel, parameters.ReadInt16());
    }

    private void Event_ReflexData(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // Each event holds five samples of time, value and pressure, and the pressure is discarded.
      // A NoData value marks a missing sample.
      if (NewReflexMeasurement != null)
        for (int i = 0; i < 5; i++)
        {
          int time = parameters.ReadUInt16();
          short impedance = parameters.ReadInt16();
          parameters.ReadInt16(); // tymp pressure
          if (impedance != NoData)
          {
            double admittance = impedance / 1000.0;
            // The first valid sample after a start or sub-reflex end fixes the window end. At time
            // 1200 with OnTime 500 it is 1700, so samples up to and including 1700 carry
            // currentLevel and later ones carry 0. The pressure argument is always 0.
            if (stimulusOffTimestamp == 0)
              stimulusOffTimestamp = time + OnTime;            
            NewReflexMeasurement(time, admittance, time <= stimulusOffTimestamp ? currentLevel : 0, 0);
          }
        }
    }

    private void Event_SubReflexDone(ushort command, Parameters parameters, Stream data, int dataLength)
    {     
      // Clearing the timestamp lets the next sub-reflex open its own stimulus window.
      stimulusOffTimestamp = 0;
    }

    private void Event_ReflexLatencyDone(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // Latency is read as an unsigned word and passed on without scaling.
      double latency = parameters.ReadUInt16();
      
      if (NewMeasurement != null)
        NewMeasurement(latency);
      
      MeasurementEnded(ErrorCode.MEAS_NO_ERROR);
    }

    private void Event_ReflexPressureData(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // Pressure is passed on as the raw signed word.
      double pressure = parameters.ReadInt16();
      if (ReflexPressureLevel != null)
        ReflexPressureLevel(pressure);
    }

    public bool AutoStart
    {
      get
      {
        return autoRun;
      }
      set
      {
        autoRun = value;
      }
    }
    
    /// <summary>
    /// Defaults to false, so Start uses Level, which is 90, unless the search is enabled.
    /// </summary>
    bool automaticLevelSearch;
    int stimulusOffTimestamp;
    double level = 90;
    double startSearchLevel = 80;
    double maxSearchLevel = 100;
    bool autoRun = true;
        
    public event Action<double> ActualPressureMeasured = delegate { };
    public event Action<double> NewMeasurementCompliance = delegate { };
    public event Action<double, double, double, double> CompliancePhaseMeasured = delegate { };
    public event Action<double, double> BaseComplianceMeasured = delegate { };
  }
}
