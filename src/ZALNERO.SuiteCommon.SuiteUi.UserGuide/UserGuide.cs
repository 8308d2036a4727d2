/*
 * Root of a guide document that XmlSerializer reads and writes: a list of items stored under an
 * Items element, a display limit that defaults to four, and an xsi:schemaLocation attribute.
 * Saving goes through the base Serializer.
 */
using System.Collections.Generic;
using ZALNERO.Common.Logic.Tools;
using System.Xml.Serialization;

namespace ZALNERO.SuiteCommon.SuiteUi.UserGuide
{
  [System.Serializable]
  [XmlRoot(ElementName = "UserGuide", Namespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")]
  public class UserGuide : ZALNERO.Common.Logic.Tools.Serializer<UserGuide>
  {
    public int MaximumElements { get; set; }
    [XmlArray("Items"), XmlArrayItem("UserGuideItem")]
    public List<UserGuideItem> Items { get; set; }

    /// <summary>
    /// Written on the root as xsi:schemaLocation, pairing the guide's namespace with its schema
    /// file name.
    /// </summary>
    [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
    public string XsiSchemaLocation = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab UserGuide.xsd";

    public UserGuide()
    {
      MaximumElements = 4;
    }

    public new bool Save(string filename)
    {
      base.Save(filename);
      return false;
    }
  }
}
