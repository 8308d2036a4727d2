/*
 * Describes one OAE test point and serializes it into the fixed parameter block of a
 * set-test-point command. The constructor supplies defaults. GetParameters writes a leading key,
 * F2 for DPGram points and L1 otherwise, followed by the shared level, noise, stability, sequence
 * and timing fields. DpBin, F1Bin, F2Bin, BinWidth, F2F1Ratio and Guid are not sent.
 */
using System;
using ZALNERO.Common.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    public class ExecutionPoint
    {
        /// <summary>
        /// Sent as a short, NewSequence as 0 and AddPoint as 1.
        /// </summary>
        public enum Sequence
        {
            NewSequence,
            AddPoint,
        }

        public enum Type
        {
            DPIO,
            DPGram,
        }

        public Type PointType { get; set; }

        public string Guid { get; set; }
        
        public int F2 { get; set; }
        
        public int L1 { get; set; }

        public int SignalNoiseRelation { get; set; }

        public int MinimumLevel { get; set; }

        public int Stability { get; set; }

        public int MinimumResidualNoise { get; set; }

        public bool Mandatory { get; set; }

        public Sequence TestSequence { get; set; }

        public int MaximumTestPointTime { get; set; }

        public float ReliabilityToHardware { get; set; }

        public int DpBin { get; set; }

        public int F1Bin { get; set; }

        public int F2Bin { get; set; }

        public double BinWidth { get; set; }

        public double F2F1Ratio { get; set; }

        public ExecutionPoint()
        {
            this.L1 = 0;
            this.F2 = 0;
            this.SignalNoiseRelation = 5;
            this.MinimumLevel = 0;
            this.Stability = 0;
            this.MinimumResidualNoise = 0;
            this.Mandatory = false;
            this.TestSequence = Sequence.NewSequence;
            this.MaximumTestPointTime = 30;
            this.ReliabilityToHardware = 497.3768f;
            this.F1Bin = 0;
            this.F2Bin = 0;
            this.DpBin = 0;
            this.BinWidth = 5.383;
        }

        /// <summary>
        /// The write order and widths form the device's field layout, so reordering or changing a
        /// cast changes what the device reads.
        /// </summary>
        public Parameters GetParameters()
        {
            Parameters parameters = new Parameters();

            if (this.PointType == Type.DPGram)
            {
                parameters.Write((ushort)this.F2);
            }
            else
            {
                parameters.Write((ushort)this.L1);
            }

            parameters.Write((sbyte)this.MinimumLevel);
            parameters.Write((byte)this.SignalNoiseRelation);

            parameters.Write((sbyte)this.MinimumResidualNoise);
            parameters.Write((byte)this.Stability);

            parameters.Write((byte)(this.Mandatory ? 1 : 0));
            // A zero byte always follows the Mandatory flag.
            parameters.Write((byte)0);
            parameters.Write((short)this.TestSequence);

            parameters.Write((short)this.MaximumTestPointTime);
            // Rounded to a whole number. For example, the default 497.3768 is sent as 497.
            parameters.Write((short)Math.Round(this.ReliabilityToHardware, 0));

            return parameters;
        }
    }
}
