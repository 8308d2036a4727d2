/*
 * Runs one patulous ETF test on the device through the MeasurementBase start, stop and end cycle.
 * In a live run, Start registers handlers for the data, done and DSP status events. In every run
 * it sends the duration divided by 1000 and a start mode. Event_Data turns each pair of streamed
 * samples into NewMeasurement calls, Event_Start raises EtfPatulousMeasurementStart on a zero
 * status, and Event_Done ends the measurement. ProcessHardwareMeasurement instead replays a stored
 * result from a binary reader, restoring Duration and raising the stored samples before ending.
 */
using System;
using System.IO;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware
{
  internal class EtfPatulousMeasurement : MeasurementBase, IEtfPatulousMeasurement
  {
    public EtfPatulousMeasurement(TitanHardware hardware)
      : base(hardware)
    { }

    public override int MeasurementId
    {
      get { return 0x00020006; }
    }

    public override Type GetInterfaceType
    {
      get { return typeof(IEtfPatulousMeasurement); }
    }

    public override bool GetFeatureSupported(string name)
    {
      return true;
    }

    protected override void Start(IStandardCommunication comm, bool commandLogMode)
    {
      if (!commandLogMode)
      {
        TitanHardware.SetEventReceiver(comm, Events.EtfPatulousData, Event_Data);
        TitanHardware.SetEventReceiver(comm, Events.EtfPatulousDone, Event_Done);
        TitanHardware.SetEventReceiver(comm, Events.DspStatusMode, Event_Start);
      }
      Parameters parameters = new Parameters();
      // Duration is kept unscaled but sent divided by 1000 with truncation: the default 40000 goes
      // out as 40, and 1500 as 1.
      parameters.Write((short)(duration / 1000));
      // Only command-log mode honours AutoStart; a live run always requests the automatic start
      // mode.
      if (commandLogMode)
        parameters.Write((ushort)(autoRun?StartMode.Auto:StartMode.Mani));
      else
        parameters.Write((ushort)StartMode.Auto);
      TitanHardware.SendCommand(comm, Command.StartEtfPatulousTest, ref parameters);
    }

    protected override void Stop(IStandardCommunication comm)
    {
      TitanHardware.RemoveEventReceiver(comm, Events.DspStatusMode);
      base.Stop(comm);
    }

    protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
    {
      // Stored layout: the duration divided by 1000, a sample count, then for each sample an
      // impedance in thousandths followed by a time divided by 10. For example, an impedance word
      // of 1234 becomes 1.234.
      duration = reader.ReadInt16() * 1000;
      short measurementCount = reader.ReadInt16();
      // With no subscriber the samples are not read, but MeasurementEnded is still called.
      if (NewMeasurement != null)
      {
        for(int i = 0; i < measurementCount; i++)
        {
          double impedance = reader.ReadInt16() / 1000.0;
          int time = reader.ReadInt16() * 10;
          NewMeasurement(time, impedance);        
        }
      }
      MeasurementEnded(ErrorCode.MEAS_NO_ERROR);
    }

    public int Duration
    {
      get { return duration; }
      set
      {
        // Accepted range is 1 to 150000 inclusive; any value below 1000 is sent by Start as zero.
        if(value < 1)
          throw new ArgumentOutOfRangeException();
        if(value > 150000)
          throw new ArgumentOutOfRangeException();
      
        duration = value;
      }
    }

    public event NewEtfPatulousMeasurementDelegate NewMeasurement;
    
    private void Event_Data(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      if(NewMeasurement == null)
        return;

      // Each data event carries exactly two samples, time first and then impedance, which is the
      // reverse of the stored record's order.
      int time = parameters.ReadUInt16() * 10;
      double impedance = parameters.ReadInt16() / 1000.0;
      NewMeasurement(time, impedance);

      time = parameters.ReadUInt16() * 10;
      impedance = parameters.ReadInt16() / 1000.0;
      NewMeasurement(time, impedance);
    }

    private void Event_Done(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // Clears the DSP status receiver so later status events no longer raise
      // EtfPatulousMeasurementStart.
      TitanHardware.SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
      MeasurementEnded(ErrorCode.MEAS_NO_ERROR);
    }

    private void Event_Start(ushort command, Parameters parameters, Stream data, int dataLength)
    {
      // Only a status word of zero counts as the test starting; other values are ignored.
      if (parameters.Read<short>() == 0)
      {
        if (EtfPatulousMeasurementStart != null)
        {
          EtfPatulousMeasurementStart();            
        }
      }      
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
    bool autoRun;
    int duration = 40000;

    public event EtfPatulousMeasurementStartDelegate EtfPatulousMeasurementStart;
  }
}
