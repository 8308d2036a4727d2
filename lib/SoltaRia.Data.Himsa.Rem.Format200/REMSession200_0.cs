using System;
using System.IO;
using System.Linq;
using System.Xml;
using Syrora.Noah.Base.Internal;

namespace SoltaRia.Data.Himsa.Rem.Format200
{
    /// <summary>
    /// Noah's real-ear record, format 200 (27401 bytes): the session's target curves, up to three,
    /// followed by the measurement blocks, which the suite leaves undefined.
    /// </summary>
    internal class REMSession200_0 : IStructure
    {
        /// <summary>
        /// Target curves the record has room for.
        /// </summary>
        public const int MaxTargets = 3;

        private TargetCurve[] targets = Enumerable.Range(0, MaxTargets).Select(i => new TargetCurve()).ToArray();

        public TargetCurve[] Targets
        {
            get { return targets; }
        }

        public virtual void WriteToBlob(BinaryWriter bw)
        {
            long start = bw.BaseStream.Position;
            foreach (TargetCurve target in targets)
            {
                target.WriteToBlob(bw);
            }

            long end = start + (int)TREMSessionSizes.RemSession200_0;
            while (bw.BaseStream.Position + 2 <= end)
            {
                bw.Write((short)NoahDefinitions.UndefInt);
            }

            while (bw.BaseStream.Position < end)
            {
                bw.Write((byte)0);
            }
        }

        public void ReadFromBlob(BinaryReader bw)
        {
            long start = bw.BaseStream.Position;
            foreach (TargetCurve target in targets)
            {
                target.ReadFromBlob(bw);
            }

            bw.BaseStream.Position = start + (int)TREMSessionSizes.RemSession200_0;
        }

        /// <summary>
        /// Takes the target curves of the session document.
        /// </summary>
        public void LoadFromXML(XmlDocument xmlDoc)
        {
            TargetHelpers.FillTargets(xmlDoc, ref targets);
        }

        public void SaveToXML(ref XmlDocument xmlDoc)
        {
            throw new NotSupportedException("Real-ear records are read from the private data only.");
        }

        public override string ToString()
        {
            return "REMSession 200, 0 :\n";
        }
    }
}
