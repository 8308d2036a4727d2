using System;
using System.Xml;

namespace ZALNERO.Common.Data.DataConverter
{
    /// <summary>
    /// Converts a session stored by an older program (its data document and, where there is one, its
    /// second document) into a session document.
    /// </summary>
    public interface IConverter
    {
        XmlDocument Convert(XmlDocument data1, XmlDocument data2, DateTime createDate);
    }
}
