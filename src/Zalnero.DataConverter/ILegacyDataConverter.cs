namespace Zalnero.DataConverter {
    using System;
    using System.Xml;
    
    /// <summary>
    /// Interface for legacy data converters
    /// </summary>
    internal interface ILegacyDataConverter {
        /// <summary>
        /// Convert the session xml
        /// </summary>
        /// <param name="data1">Data xml document from the session data</param>
        /// <param name="data2">Data2 xml document from the session data</param>
        /// <param name="createDate">Create date for the session</param>
        /// <returns>Converted Session</returns>
        XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate);
    }
}
