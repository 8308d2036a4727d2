/*
 * Answers each command sent through SendCommand from a per-command script. A command marked by
 * Fail throws CommandFailedException. A command given a reply has its sent parameters rewound and
 * turned into reply words, and any other command gets an empty Parameters back. Every command is
 * recorded in Commands in the order sent, failing ones included. Receivers the driver registers
 * are kept per event id so that Raise can call them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZALNERO.Common.StandardCommunication;

namespace Tests.Hardware
{
    /// <summary>
    /// An instrument on the other end of the driver's communication that answers the commands a
    /// test scripts with fixed reply words or with words made from the command's parameters, or
    /// fails them (all others with an empty reply), records the commands it got, and raises the events a
    /// test asks for to the receivers the driver set.
    /// </summary>
    internal class ScriptedInstrument : IStandardCommunication
    {
        /// <summary>
        /// Keyed by command word; a later Reply for the same command overwrites the earlier answer.
        /// </summary>
        private readonly Dictionary<ushort, Func<Parameters, short[]>> replies = new Dictionary<ushort, Func<Parameters, short[]>>();
        /// <summary>
        /// Checked before replies, so a command that is both failing and scripted still throws.
        /// </summary>
        private readonly HashSet<ushort> failing = new HashSet<ushort>();
        private readonly Dictionary<ushort, NewEventDelegate> receivers = new Dictionary<ushort, NewEventDelegate>();

        /// <summary>
        /// The command is added before the failure check, so failed commands are listed too.
        /// </summary>
        public List<ushort> Commands { get; } = new List<ushort>();

        public void Reply(ushort command, params short[] words)
        {
            // The same array is returned on every call, whatever parameters were sent.
            replies[command] = parameters => words;
        }

        public void Reply(ushort command, Func<Parameters, short[]> answer)
        {
            replies[command] = answer;
        }

        public void Fail(ushort command)
        {
            failing.Add(command);
        }

        public void Raise(ushort eventId)
        {
            // Nothing happens for an id without a receiver, or one set to null.
            if (receivers.TryGetValue(eventId, out var receiver) && receiver != null)
            {
                receiver(eventId, new Parameters(), null, 0);
            }
        }

        public string HardwareTypeId => "Scripted";

        public bool Connected => true;

        public long Serial => 1;

        public ProductInformation ProductInformation => new ProductInformation("Titan");

        public int DataInSize => 4096;

        public TimeoutHandlerDelegate TimeoutHandler { get; set; }

        public UnknownEventDelegate UnknownEvent { get; set; }

        /// <summary>
        /// Handlers are dropped, so surprise removal is never raised.
        /// </summary>
        public event SurpriseRemovedDelegate SurpriseRemoved
        {
            add { }
            remove { }
        }

        public IList<long> FindDevices() => new List<long> { 1 };

        public bool Connect(long serial) => true;

        public void Disconnect()
        {
        }

        public void SendCommand(ushort command, ref Parameters parameters)
        {
            Commands.Add(command);
            if (failing.Contains(command))
            {
                throw new CommandFailedException(command, 1);
            }

            var reply = new Parameters();
            if (replies.TryGetValue(command, out var answer))
            {
                // Rewinds so the answer reads from the first word; the licence script in
                // ModuleLicenseTests reads module, then feature, as two UInt16 values.
                parameters.ResetPosition();
                foreach (short word in answer(parameters))
                {
                    reply.Write(word);
                }
            }

            // The reply is rewound for the caller to read from its first word, and it replaces the
            // caller's parameters through ref.
            reply.ResetPosition();
            parameters = reply;
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream sendData, int dataLength)
        {
            // The stream is neither read nor written; only the parameter exchange takes place.
            SendCommand(command, ref parameters);
        }

        public void SendCommand(ushort command, ref Parameters parameters, Stream receiveData)
        {
            SendCommand(command, ref parameters);
        }

        public void SetEventReceiver(ushort command, NewEventDelegate eventReciever)
        {
            receivers[command] = eventReciever;
        }

        /// <summary>
        /// Null when no receiver was set for the command.
        /// </summary>
        public NewEventDelegate GetEventReicever(ushort command) => receivers.TryGetValue(command, out var receiver) ? receiver : null;

        public void RemoveEventReceiver(ushort command)
        {
            receivers.Remove(command);
        }

        /// <summary>
        /// Null for every interface asked for.
        /// </summary>
        public T GetInterface<T>() where T : class => null;
    }
}
