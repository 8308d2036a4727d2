/*
 * Fills the IDataParser role for data that no parser handles: CheckFormat always returns false,
 * and every other member throws NotSupportedException.
 */
using System;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using System.Xml;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    public class UnsupportedParser : IDataParser
    {
        public void Parse(Side side, byte[] data, ref int offset, XmlElement recordedElement, int length, XmlElement testSettings, byte version)
        {
            throw new NotSupportedException();
        }

        public int Id
        {
            get { throw new NotSupportedException(); }
        }

        public ModuleId ModuleId
        {
            get { throw new NotSupportedException(); }
        }

        public string TestName
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Returns false for any length and version, and is the only member here that does not
        /// throw.
        /// </summary>
        public bool CheckFormat(int length, byte version)
        {
            return false;
        }
    }
}
