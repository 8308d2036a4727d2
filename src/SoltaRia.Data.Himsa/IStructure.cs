/*
 * This is the contract for records that move both ways between a binary blob and an XML document.
 */
using System.IO;
using System.Xml;
using SoltaRia.Data.Himsa.Aud;
using SoltaRia.Data.Himsa.Rem.Format200;

namespace SoltaRia.Data.Himsa
{
    internal interface IStructure
    {
        void WriteToBlob(BinaryWriter bw);
        void ReadFromBlob(BinaryReader bw);
        void LoadFromXML(XmlDocument xmlDoc);
        /// <summary>
        /// The document is passed by ref, so an implementation may assign a new document to the
        /// caller's variable.
        /// </summary>
        void SaveToXML(ref XmlDocument xmlDoc);
    }
}
