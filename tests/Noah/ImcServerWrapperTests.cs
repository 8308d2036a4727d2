using System;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Threading;
using Himsa.IMC2.DataDefinitions;
using Himsa.Noah.IMC;
using Seldavex.Imc.ServerWrapper;
using Xunit;

namespace Tests.Noah
{
    /// <summary>
    /// The IMC server wrapper started on its own finds Noah's IMC client (the stand-in), hands it the
    /// module server, and carries commands and messages between the two.
    /// </summary>
    [Collection("Remoting")]
    public class ImcServerWrapperTests
    {
        [Fact]
        public void TheWrapperServesNoahsCommandsInBothProtocolsAndReportsBack()
        {
            var noah = new NoahImcClient();
            noah.Publish();
            try
            {
                var wrapper = new ImcServerWrapper();
                Assert.True(wrapper.ConnectStandalone());
                var control = new RecordingImcControlServer();
                wrapper.InitImcControlServer(control);
                Assert.True(noah.WaitForServer(10000));

                // The first protocol knows only a few commands; showing the module answers 1.
                object data = null;
                Assert.Equal(1, noah.Send((int)IMCCommandEnum.oc_ShowModule, 0, ref data));
                Assert.Contains("SetShowModule Show", control.Calls);
                data = null;
                Assert.Equal(6, noah.Send((int)IMCCommandEnum.ic_StartMeas, 1, ref data));

                // After switching to the progressive protocol every command reaches the module.
                data = null;
                Assert.Equal(0, noah.Send((int)IMCCommandEnum.oc_SetProtocolNo, (int)IMC2CmdParamProtocolNo.ProgressiveProtocol, ref data));
                data = null;
                Assert.Equal(0, noah.Send((int)IMCCommandEnum.ic_StartMeas, 3, ref data));
                Assert.Contains("StartMeasurement 3", control.Calls);
                data = "left ear";
                Assert.Equal(0, noah.Send((int)IMCCommandEnum.ic_Comment, 0, ref data));
                Assert.Contains("SetComment left ear", control.Calls);

                // A command the wrapper does not know is left to the module, whose answer stands.
                data = null;
                Assert.Equal(0, noah.Send(57, 0, ref data));
                Assert.Contains("Unhandled 57", control.Calls);

                control.EndMeasurement("done");
                Assert.True(SpinWait.SpinUntil(() => noah.Received.OfType<DataReady>().Any(d => d.Status == DataReadyType.MeasurementEnd), 10000));
                Assert.Equal("done", noah.Received.OfType<DataReady>().First(d => d.Status == DataReadyType.MeasurementEnd).StatusText);

                // A command the module fails on answers 4 and tells Noah what went wrong.
                control.StoreDataFailure = new InvalidOperationException("disk full");
                data = null;
                Assert.Equal(4, noah.Send((int)IMCCommandEnum.ic_StoreData, 0, ref data));
                Assert.True(SpinWait.SpinUntil(() => noah.Received.OfType<ErrorInfo>().Any(), 10000));
                var error = noah.Received.OfType<ErrorInfo>().Single();
                Assert.Equal(IMCErrorType.GenericServerError, error.ErrorType);
                Assert.Equal("disk full", error.StatusText);

                // A curve handed over as a query can't be sent, and the module is told so; the end of the
                // next measurement still reaches Noah.
                control.NewCurve(Enumerable.Range(0, 3).Select(i => new MeasurementPoint()));
                Assert.True(SpinWait.SpinUntil(() => control.Calls.Contains("HandleDataSendError"), 10000));
                control.EndMeasurement("again");
                Assert.True(SpinWait.SpinUntil(() => noah.Received.OfType<DataReady>().Any(d => d.StatusText == "again"), 10000));
            }
            finally
            {
                noah.Unpublish();
                foreach (IChannel channel in ChannelServices.RegisteredChannels)
                {
                    ChannelServices.UnregisterChannel(channel);
                }
            }
        }
    }
}
