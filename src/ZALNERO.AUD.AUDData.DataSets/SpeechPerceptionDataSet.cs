using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.AUDData.DataSets
{
  /// <summary>
  /// Class that holds a set of <see cref="SpeechPerceptionData"/>.
  /// </summary>
  public class SpeechPerceptionDataSet : List<SpeechPerceptionData>, IDataSet
  {
    /// <summary>
    /// Adds item to current Set.
    /// </summary>
    /// <param name="data"></param>
    public new void Add(SpeechPerceptionData data)
    {
      // Unlike the other sets, Add here raises DataSetChanged on restore too, but only when the
      // new item already has curve points.
      base.Add(data);
      data.SpeechPerceptionDataChanged += SpeechPerceptionDataChanged;
      if (DataSetChanged != null && data.Curve.Count > 0)
      {
        DataSetChanged();
      }
    }

    private void SpeechPerceptionDataChanged(SpeechPerceptionData sender, SpeechPerceptionDataChangeType changeType,
                                             SpeechPerceptionWord speechPoint)
    {
      // Every change type and word is forwarded as one generic change without detail.
      DataSetChanged?.Invoke();
    }

    /// <summary>  
    /// occurs if a parameter changed that effects fitting. for example gain etc  
    /// </summary>  
    public event DataSetChangedDelegate DataSetChanged;

    /// <summary>
    /// Restores the specified data.
    /// doesn't raise any event. Temporary data
    /// </summary>
    /// <param name="data">The data.</param>
    public void RestoreData(SpeechPerceptionDataSet data)
    {
      foreach (SpeechPerceptionData spd in data)
      {
        // Items are added without clearing their handlers first, so a restored item that was
        // already subscribed gets the handler a second time.
        Add(spd);
      }
    }

    /// <summary>
    /// Called when session loaded.
    /// </summary>
    public void ResetEvents()
    {
      foreach (SpeechPerceptionData item in this)
      {
        item.ResetEvent();
      }
    }

    public void Save(XmlDocument xmlDoc)
    {
      // Output is nested Data/RecordedData, with an empty Settings element before one Measured
      // element per item.
      XmlElement root = XmlHelper.AddElement(xmlDoc.DocumentElement, "Data");
      XmlElement speechElement = XmlHelper.AddElement(root, "RecordedData");
      XmlHelper.AddElement(speechElement, "Settings");
      // Iterates over a snapshot array, so handlers raised while saving cannot break the
      // enumeration.
      foreach (SpeechPerceptionData spd in ToArray())
      {
        XmlElement measured = XmlHelper.AddElement(speechElement, "Measured");
        spd.SaveData(measured);
      }
    }

    public void Load(XmlElement recordedElement)
    {
      foreach (XmlNode measured in XmlHelper.SelectNodes(recordedElement, "Measured"))
      {
        // The test type is taken from the local name of the first child of Measured; an unknown
        // name makes Enum.Parse throw.
        var testType = (TestType)System.Enum.Parse(typeof(TestType), measured.FirstChild.LocalName);
        Add(new SpeechPerceptionData((XmlElement)measured, true, testType));
      }
    }

    /// <summary>
    /// Indicates that there are some unsaved data
    /// </summary>
    /// <returns></returns>
    public bool UnsavedData()
    {
      // True when any item has at least one curve point; an empty set returns false.
      return this.Select(data => data.Curve.Any()).Any(hasDta => hasDta);
    }
  }
}
