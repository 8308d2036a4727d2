/*
 * Holds tinnitus questionnaire answers in two stores: the function index, keyed by paragraph and
 * then line, and the handicap inventory, keyed by line and carrying a language. Each add or remove
 * updates the matching store and then raises DataSetChanged, unless the notify flag is off, which
 * Loadxml does while replaying saved items. Savexml writes both stores in the XML layout that
 * Loadxml reads back. Clone replays another set's entries through the same add methods.
 */
using System.Collections.Generic;
using ZALNERO.AUD.AUDCommon.Enums;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.AUDData.DataSets
{
  /// <summary>
  /// Class that holds the tinnitus questionnaire data.
  /// </summary>
  /// 
  public class TinnitusDataSet : IDataSet
  {  
  /// <summary>  
    /// occurs if a parameter changed that effects fitting. for example gain etc  
    /// </summary>  
    public event DataSetChangedDelegate DataSetChanged;
    /// <summary>
    /// RestoreData replaces this store object wholesale, so it can change during the object's
    /// lifetime.
    /// </summary>
    private TinnitusFunctionIndexData TFI = new TinnitusFunctionIndexData();
    private TinnitusHandicapInventoryData THI = new TinnitusHandicapInventoryData();
    /// <summary>
    /// When false, the add and remove methods change data without raising DataSetChanged; Loadxml
    /// is the only code that switches it.
    /// </summary>
    private bool notify = true;
    public Dictionary<TinnitusFunctionIndexParagraf, Dictionary<TinnitusFunctionIndexLine, TinnitusFunctionIndexPosition>> GetTFIDictionary { get => TFI.GetDictionary; }
    public Dictionary<TinnitusHandicapInventoryLine, TinnitusHandicapInventorySelection> GetTHIDictionary { get => THI.GetDictionary;  }
    public TinnitusHandicapInventoryLanguage GetCurrentLanguageTHI { get => THI.CurrentLanguage; set => THI.CurrentLanguage = value; }

    public void AddDataTFI(TinnitusFunctionIndexParagraf paragraf, TinnitusFunctionIndexLine line, TinnitusFunctionIndexPosition position)
      {
      TFI.AddData(paragraf, line, position);
      // The event fires only when it has a subscriber and notify is true, so items added during
      // Loadxml are added silently.
      if (DataSetChanged != null && notify)
      {
        DataSetChanged();
      }
    }

    public void RemoveDataTFI(TinnitusFunctionIndexParagraf paragraf, TinnitusFunctionIndexLine line, TinnitusFunctionIndexPosition position)
    {
      TFI.RemoveData(paragraf, line, position);
      if (DataSetChanged != null && notify)
      {
        DataSetChanged();
      }
    }

    public void AddDataTHI(TinnitusHandicapInventoryLine line, TinnitusHandicapInventorySelection selection)
    {
      THI.AddData(line, selection);
      if (DataSetChanged != null && notify)
      {
        DataSetChanged();
      }
    }

    public void RemoveDataTHI(TinnitusHandicapInventoryLine line, TinnitusHandicapInventorySelection selection)
    {
      THI.RemoveData(line, selection);
      if (DataSetChanged != null && notify)
      {
        DataSetChanged();
      }
    }

    public bool HasData()
    {
      // Any entry in either questionnaire counts as data; the handicap inventory is checked first,
      // but the order does not change the result.
      if (THI.GetDictionary.Count > 0)
      {
        return true;
      }
      if (TFI.GetDictionary.Count > 0)
      {
        return true;
      }
      return false;
    }

    public void ResetEvents()
    {
      // Clears only this set's subscribers; both stores keep their answers.
      DataSetChanged = null;
    }

    internal void RestoreData(TinnitusDataSet value)
    {
      // Takes the other set's store objects themselves, so afterwards both sets share them and an
      // edit made through either set is seen by both.
      THI = value.THI;
      TFI = value.TFI;
      THI.CurrentLanguage = value.THI.CurrentLanguage;
      // Raised once after the swap, whatever the notify flag holds.
      if (DataSetChanged != null)
      {
        DataSetChanged();
      }
    }

    /// <summary>
    /// Adds into the current stores without clearing them first, and every entry goes through
    /// AddDataTHI or AddDataTFI, so while notify is on, DataSetChanged fires once per entry.
    /// </summary>
    internal void Clone(TinnitusDataSet tinnitusDataSet)
    {
      foreach(KeyValuePair<TinnitusHandicapInventoryLine, TinnitusHandicapInventorySelection> keyValue in tinnitusDataSet.GetTHIDictionary)
      {
   
        this.AddDataTHI(keyValue.Key, keyValue.Value);
      }
      foreach(KeyValuePair <TinnitusFunctionIndexParagraf, Dictionary<TinnitusFunctionIndexLine, TinnitusFunctionIndexPosition>> keyValue in tinnitusDataSet.GetTFIDictionary)
      {
        foreach(KeyValuePair<TinnitusFunctionIndexLine, TinnitusFunctionIndexPosition> innerKeyVal in keyValue.Value)
        {
          AddDataTFI(keyValue.Key, innerKeyVal.Key, innerKeyVal.Value);
        }
      }
    }

    internal void Loadxml(XmlElement xmlElement)
    {
      // The language is set first, directly on the store, and setting it raises no DataSetChanged.
      this.GetCurrentLanguageTHI = (TinnitusHandicapInventoryLanguage)System.Enum.Parse(typeof(TinnitusHandicapInventoryLanguage), XmlHelper.SelectSingleNode(xmlElement, "TinnitusHandicapInventory/Language").InnerText);
      // Silences the per-item events for the replay below; no single event is raised after loading
      // ends either.
      notify = false;
      foreach (XmlElement item in XmlHelper.SelectNodes(xmlElement, "TinnitusFunctionIndex/Item"))
      {
        // Each Item holds three child elements whose texts must be enum member names, matching
        // what Savexml writes with ToString.
        TinnitusFunctionIndexParagraf paragraf = (TinnitusFunctionIndexParagraf)System.Enum.Parse(typeof(TinnitusFunctionIndexParagraf), XmlHelper.SelectSingleNode(item, "TinnitusFunctionIndexParagraf").InnerText);
        TinnitusFunctionIndexLine line = (TinnitusFunctionIndexLine)System.Enum.Parse(typeof(TinnitusFunctionIndexLine), XmlHelper.SelectSingleNode(item, "TinnitusFunctionIndexLine").InnerText);
        TinnitusFunctionIndexPosition position = (TinnitusFunctionIndexPosition)System.Enum.Parse(typeof(TinnitusFunctionIndexPosition), XmlHelper.SelectSingleNode(item, "TinnitusFunctionIndexPosition").InnerText);
        this.AddDataTFI(paragraf, line, position);

      }  
      foreach(XmlElement item in XmlHelper.SelectNodes(xmlElement, "TinnitusHandicapInventory/Item"))
      {
        TinnitusHandicapInventoryLine line = (TinnitusHandicapInventoryLine)System.Enum.Parse(typeof(TinnitusHandicapInventoryLine), XmlHelper.SelectSingleNode(item, "TinnitusHandicapInventoryLine").InnerText);
        TinnitusHandicapInventorySelection selection = (TinnitusHandicapInventorySelection)System.Enum.Parse(typeof(TinnitusHandicapInventorySelection), XmlHelper.SelectSingleNode(item, "TinnitusHandicapInventorySelection").InnerText);
        this.AddDataTHI(line, selection);
      }
      notify = true;
    }

    internal void Savexml(XmlElement xmlElement)
    {
      // Writes one flat Item per paragraph and line pair; for example, two lines under one
      // paragraph give two Items that both repeat that paragraph's name.
      XmlElement tfiElement = XmlHelper.AddElement(xmlElement, "TinnitusFunctionIndex");
      foreach (var keyValue in this.GetTFIDictionary)
      {
        foreach (var innerKeyVal in keyValue.Value)
        {
          XmlElement item = XmlHelper.AddElement(tfiElement, "Item");
          XmlHelper.AddElement(item, "TinnitusFunctionIndexParagraf", keyValue.Key.ToString());
          XmlHelper.AddElement(item, "TinnitusFunctionIndexLine", innerKeyVal.Key.ToString());
          XmlHelper.AddElement(item, "TinnitusFunctionIndexPosition", innerKeyVal.Value.ToString());
        }
      }
      XmlElement thiElement = XmlHelper.AddElement(xmlElement, "TinnitusHandicapInventory");
      // Language is written before the items, at the TinnitusHandicapInventory/Language path that
      // Loadxml reads.
      XmlHelper.AddElement(thiElement, "Language", this.GetCurrentLanguageTHI.ToString());
      foreach (var keyVal in this.GetTHIDictionary)
      {
        XmlElement item = XmlHelper.AddElement(thiElement, "Item");
        XmlHelper.AddElement(item, "TinnitusHandicapInventoryLine", keyVal.Key.ToString());
        XmlHelper.AddElement(item, "TinnitusHandicapInventorySelection", keyVal.Value.ToString());
      }
    }

  }
}
