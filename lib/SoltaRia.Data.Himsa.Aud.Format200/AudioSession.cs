using System;
using System.IO;
using System.Xml;
using ZALNERO.Common.XmlTools;
using XmlHelper = SoltaRia.DependenciesCloned.XmlTools.XmlHelper;

namespace SoltaRia.Data.Himsa.Aud.Format200
{
    /// <summary>
    /// Noah's audiogram record (format 200) of an audiogram another program wrote. The record is not
    /// decoded: it is carried into the session document unchanged (hexadecimal, with the Noah module
    /// that wrote it), so nothing of it is lost.
    /// </summary>
    internal class AudioSession
    {
        private byte[] record = new byte[0];
        private int noahModuleId;

        /// <summary>
        /// Name the audiogram's origin is given in the session document.
        /// </summary>
        protected virtual string Origin
        {
            get { return "NoahAudioSession200"; }
        }

        /// <summary>
        /// Reads the record (TAudioSession, 36128 bytes, or what the stream holds of it).
        /// </summary>
        public void ReadFromBlob(BinaryReader reader, int noahModuleId)
        {
            this.noahModuleId = noahModuleId;
            long left = reader.BaseStream.Length - reader.BaseStream.Position;
            record = reader.ReadBytes((int)Math.Min(left, (int)TAudioSessionSizes.AudioSession));
        }

        /// <summary>
        /// Appends a test holding the record to the document's session.
        /// </summary>
        public void SaveToXML(ref XmlDocument xmlDoc)
        {
            XmlElement session = XmlHelper.SelectSingleNode(xmlDoc.DocumentElement, "Session");
            XmlElement measured = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(session, "Test"), "Data"), "RecordedData"), "Measured");
            XmlHelper.AddElement(measured, "XYDataOrigin", Origin);
            XmlHelper.AddElement(measured, "NoahModuleId", noahModuleId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            XmlHelper.AddElement(measured, "Record", record.ToStringFromHexBinary());
        }
    }
}
