/*
 * Implements IStructure for an OAE session record. WriteToBlob writes short filler values only
 * while the stream position is below zero, and the read and XML load and save methods have empty
 * bodies.
 */
using System.IO;
using System.Xml;
using SoltaRia.Data.Himsa.Rem.Format200;
using Std = SoltaRia.DependenciesCloned.Std;

namespace SoltaRia.Data.Himsa.Oae.Format200
{
    internal class OAESession200_1_1 : IStructure
    {
        public void WriteToBlob(BinaryWriter bw)
        {
            while (bw.BaseStream.Position < 0)
                bw.Write((short)NoahDefinitions.UndefInt);
        }

        public void ReadFromBlob(BinaryReader bw)
        {
        }

        public void LoadFromXML(XmlDocument xmlDoc)
        {
        }

        public void SaveToXML(ref XmlDocument xmlDoc)
        {
        }
    }
}
