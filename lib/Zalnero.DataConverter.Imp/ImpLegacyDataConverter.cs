/*
 * Routes legacy impedance data. A document whose root is the instrument-text wrapper is decoded as
 * a fixed-layout binary record, and any other document goes to LegacyDocument.Wrap. The record is
 * copied into AmpliVox102Struct, Amplivox102Conversion fills an ImpedanceDataManager, and the
 * manager's results are written after an empty Tympanometry settings block.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using Zalnero.DataConverter.Common;
using Zalnero.DataConverter.Imp.DataClasses;
using Zalnero.DataConverter.Imp.ImpLegacy;
using ZALNERO.Common.XmlTools;

namespace Zalnero.DataConverter.Imp
{
    /// <summary>
    /// Converts legacy impedance data. Instrument text (the wrapper the database puts legacy text in)
    /// holds an Amplivox 102 record in hexadecimal; its tympanograms and reflexes become the impedance
    /// module's results. Any other legacy document is kept unconverted (origin "LegacyData").
    /// </summary>
    internal class ImpLegacyDataConverter : ILegacyDataConverter
    {
        private const string LegacyTextRoot = "LegacyData-DFE58F0D-D4B3-4c54-80E0-7227C644DC6F";

        public XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate)
        {
            if (data1?.DocumentElement?.LocalName != LegacyTextRoot)
            {
                return LegacyDocument.Wrap("IMP", data1, createDate);
            }

            // The Data element's hexadecimal text becomes the record's bytes.
            byte[] record = XmlHelper.SelectSingleNode(data1.DocumentElement, "Data").ToHexBinary();
            int size = Marshal.SizeOf(typeof(AmpliVox102Struct));
            // A record shorter than the struct would make the marshaller read past the array, so
            // it is rejected; longer data is accepted, and its extra bytes are ignored.
            if (record.Length < size)
            {
                throw new FormatException($"An Amplivox 102 record has {size} bytes, the data {record.Length}.");
            }

            AmpliVox102Struct data;
            // Pinning keeps the array in place while PtrToStructure reads from its address; the
            // finally frees the handle even when marshalling throws.
            GCHandle handle = GCHandle.Alloc(record, GCHandleType.Pinned);
            try
            {
                data = (AmpliVox102Struct)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(AmpliVox102Struct));
            }
            finally
            {
                handle.Free();
            }

            var manager = new ImpedanceDataManager();
            new Amplivox102Conversion(manager).Load(data);

            XmlDocument document = LegacyDocument.Create("IMP", createDate, out XmlElement dataElement);
            XmlElement recordedData = XmlHelper.AddElement(dataElement, "RecordedData");
            XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(recordedData, "Settings"), "TypeSettings"), "Tympanometry");
            manager.GetXml(recordedData);
            return document;
        }
    }
}
