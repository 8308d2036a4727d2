/*
 * Runs one perforated ETF test through MeasurementBase. In a live run, Start registers the data
 * and done handlers and sends the forced-start flag as its own command. It then sends the start
 * pressure, the duration divided by 1000 and a start mode. Event_PerforatedData raises
 * NewMeasurement for each streamed pair, and Event_Done reads three open and closed results,
 * raises EustaticTubeOpen and EustaticTubeClosed for each that has data, then ends the
 * measurement. ProcessHardwareMeasurement rebuilds the same result from a stored binary record.
 * Pause, Resume and Halt always throw NotSupportedException.
 */
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
  internal class EtfPerforatedMeasurement : MeasurementBase, IEtfPerforatedMeasurement
  {
    /// <summary>
    /// Compared against times after they are multiplied by 10, so it matches a raw time word of
    /// 32700.
    /// </summary>
    private const int EtfNoData = 327000;

    public EtfPerforatedMeasurement(TitanHardware hardware)
      : base(hardware)
    { }

    public override int MeasurementId
    {
      get { return 0x00020005; }
    }

    public override Type GetInterfaceType
    {
      get { return typeof(IEtfPerforatedMeasurement); }
    }

    public override bool GetFeatureSupported(string name)
    {
      return true;
    }

    protected override void Start(IStandardCommunication comm, bool commandLogMode)
    {
      if (!commandLogMode)
      {
        TitanHardware.SetEventReceiver(comm, Events.EtfPerforatedData, Event_PerforatedData);
        TitanHardware.SetEventReceiver(comm, Events.EtfPerforatedDone, Event_Done);
      }
      Parameters parameters = new Parameters();
      // The forced-start flag goes out as a separate command only in a live run; command-log mode
      // omits it.
      if(!commandLogMode)
      {
        parameters.Write((ushort)(ForcedStart ? 1 : 0));
        TitanHardware.SendCommand(comm, Command.SetForcedStart, ref parameters);
      }
      // The same Parameters object is reused, so it is cleared before the start command's words
      // are written.
      parameters.Clear();
      // startPressure is a double truncated to short; the setter's range of -600 to 300 keeps it
      // within short.
      parameters.Write((short)startPressure);
      parameters.Write((short)(duration / 1000));
      if (commandLogMode)
        parameters.Write((ushort)(AutoStart ? StartMode.Auto : StartMode.Mani));
      else
        parameters.Write((ushort)StartMode.Auto);

      TitanHardware.SendCommand(comm, Command.StartEtfPerforatedTest, ref parameters);
    }

    protected override void Stop(IStandardCommunication comm)
    {
      base.Stop(comm);
      TitanHardware.RemoveEventReceiver(comm, Events.EtfPerforatedData);
      TitanHardware.RemoveEventReceiver(comm, Events.EtfPerforatedDone);
    }

    protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
    {
      startPressure = reader.ReadInt16();
      duration = reader.ReadInt16() * 1000;
      // Rows 0 and 1 hold the open impedance and time, rows 2 and 3 hold the closed impedance and
      // time, and each of the 3 columns is one result. The loops read row by row, so the stream
      // gives all three row-0 values first.
      short[,] tubeImpedance = new short[4,3] ;
      for(int i=0; i < 4; i++)
        for(int j=0; j < 3; j++)
          tubeImpedance[i, j] = reader.ReadInt16();

      short measurementCount = reader.ReadInt16();
      // Samples are read only when a subscriber exists; nothing after them is read from the
      // stream, so skipping them leaves the tube results intact.
      if(NewMeasurement != null)
      {
        for(int i = 0; i < measurementCount; i++)
        {
          // Unlike the patulous test, impedance is passed as the raw integer without scaling.
          double impedance = reader.ReadInt16(); 
          int time = reader.ReadInt16() * 10;
          NewMeasurement(time, impedance);        
        }
      }

      for (int i = 0; i < 3; i++)
      {
        // Example: a stored time of 250 in row 1 becomes 2500 and is reported with the row-0
        // impedance from the same column.
        int time = tubeImpedance[1, i]*10;
        double impedance = tubeImpedance[0, i];
        // Each tube event fires only with a subscriber and only when the scaled time differs from
        // EtfNoData.
        if (EustaticTubeOpen != null && time != EtfNoData)
        {
          EustaticTubeOpen(time, impedance);
        }
        time = tubeImpedance[3, i]*10;
        impedance = tubeImpedance[2, i];
        if (EustaticTubeClosed != null && time != EtfNoData)
        {
          EustaticTubeClosed(time, impedance);
        }
      }
      MeasurementEnded(ErrorCode.MEAS_NO_ERROR);
    }

    public double StartPressure
    {
      get { return startPressure; }
      set
      {
        // Accepted start pressure is -600 to 300 inclusive.
        if (value < -600)
          throw new ArgumentOutOfRangeException();
        if (value > 300)
          throw new ArgumentOutOfRangeException();

        startPressure = value;
      }
    }

    public int Duration
    {
      get { return duration; }
      set
      {
        if (value < 1)
          throw new ArgumentOutOfRangeException();
        if (value > 150000)
          throw new ArgumentOutOfRangeException();

        duration = value;
      }
    }

    public void Pause()
    {
      throw new NotSupportedException();
    }

    public void Resume()
    {
      throw new NotSupportedException();
    }

    public void Halt()
    {
      throw new NotSupportedException();
    }

    public event NewEtfPerforatedMeasurementDelegate NewMeasurement;
    public event EustaticTubeOpenDelegate EustaticTubeOpen;
    public event EustaticTubeClosedDelegate EustaticTubeClosed;

    public event Action<int, double> InitalEndingPumpEvent = delegate { };

    private void Event_PerforatedData(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      if (NewMeasurement != null)
        {
          // Each data event carries two time and impedance pairs; with no subscriber they are left
          // unread.
          int time = parameters.ReadUInt16() * 10;
          double impedance = parameters.ReadInt16();
          NewMeasurement(time, impedance);
          time = parameters.ReadUInt16() * 10;
          impedance = parameters.ReadInt16();
          NewMeasurement(time, impedance);
        }
       
    }

    private void Event_Done(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // The done payload holds three results, each an open time and impedance followed by a closed
      // time and impedance. Here time comes before impedance, unlike the stored table.
      for (int i = 0; i < 3; i++)
      {
        int time = parameters.ReadUInt16() * 10;
        double impedance = parameters.ReadInt16();
        if (EustaticTubeOpen != null && time != EtfNoData)
        {
          EustaticTubeOpen(time, impedance);
        }
        time = parameters.ReadUInt16() * 10;
        impedance = parameters.ReadInt16();
        if (EustaticTubeClosed != null && time != EtfNoData)
        {
          EustaticTubeClosed(time, impedance);
        }
      }
      MeasurementEnded(ErrorCode.MEAS_NO_ERROR);
    }

    public bool AutoStart { get; set; }
    public bool TimeScaleWithPumping { get; set; }
    public int InitialEndingPumpSpeed
    {
      // Always reports 400; any attempt to set it throws.
      get { return 400; }
      set { throw new NotSupportedException("InitialEndingPumpSpeed is not supported by Titan"); }
    }
    
    public bool ForcedStart {
      get { return forcedstart; }
      set { forcedstart = value; }
    }

    bool forcedstart;
    /// <summary>
    /// The default start pressure is the top of the allowed range.
    /// </summary>
    double startPressure = 300;
    int duration = 40000;
  }
}
