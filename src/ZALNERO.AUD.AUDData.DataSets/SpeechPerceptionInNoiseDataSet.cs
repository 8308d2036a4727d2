/*
 * Loads speech-in-noise records by fixing every Measured element's test type to SPIN, instead of
 * reading it from the element's first child.
 */
using System.Xml;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.AUDData.DataSets
{
  /// <summary>
  /// Class that holds a list of <see cref="SpeechPerceptionData"/>.
  /// </summary>
  public class SpeechPerceptionInNoiseDataSet : SpeechPerceptionDataSet
  {
    /// <summary>
    /// Because this hides the base Load rather than overriding it, a call through a
    /// SpeechPerceptionDataSet reference runs the base version.
    /// </summary>
    public new void Load(XmlElement recordedElement)
    {
      foreach (XmlNode measured in XmlHelper.SelectNodes(recordedElement, "Measured"))
      {
        Add(new SpeechPerceptionData((XmlElement)measured, true, TestType.SPIN));
      }
    }
  }
}
