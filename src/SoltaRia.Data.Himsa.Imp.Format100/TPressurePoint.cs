/*
 * Holds one time and pressure sample as two Int16 values, loaded from an XML element or a binary
 * blob and written back to a blob. Both start as NoahDefinitions.UndefInt, and IsValid is true
 * only when neither still equals it.
 */
using SoltaRia.DependenciesCloned.XmlTools;
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    class TPressurePoint : ISizeOf
    {
        public int Size
        {
            get { return 2+2; }
        }

        public Int16 Time
        {
            get { return time; }
        }

        #region private data
        private Int16 time = (Int16)NoahDefinitions.UndefInt;
        private Int16 pressure = (Int16)NoahDefinitions.UndefInt;
        #endregion

        #region private methods

        /// <summary>
        /// Falls back to defaultValue when the element is null or has no child matching
        /// elementName.
        /// </summary>
        private String XmlGetElement(XmlElement element, String elementName, String defaultValue)
        {
            if (element == null) { return (defaultValue); }
            var elem = XmlHelper.SelectSingleNode(element, elementName);
            if (elem == null) { return (defaultValue); }
            return (elem.InnerText);
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Time is written before pressure, matching ReadFromBlob and the 2+2 bytes given by Size.
        /// </summary>
        internal void WriteToBlob(BinaryWriter bw)
        {
            bw.Write(time);
            bw.Write(pressure);
        }

        internal bool IsValid()
        {
            return ( time != NoahDefinitions.UndefInt && pressure != NoahDefinitions.UndefInt);
        }

        internal void ReadFromBlob(BinaryReader br)
        {
            time = br.ReadInt16();
            pressure= br.ReadInt16();
        }


        internal void LoadFromXML(XmlElement point)
        {
            // X is scaled by 100 before truncation to Int16, so an X of 1.25 gives time 125; Y is
            // not scaled, so 210.7 gives 210. The invariant culture makes a dot the decimal
            // separator.
            time = (Int16)(Convert.ToDouble(XmlGetElement(point, "X", "-32767"), CultureInfo.InvariantCulture) * 100);
            pressure = (Int16)Convert.ToDouble(XmlGetElement(point, "Y", "-32767"), CultureInfo.InvariantCulture);
        }


        #endregion
    }
}
