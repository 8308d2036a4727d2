/*
 * Keeps a list of AMTAS measurements, raises DataSetChanged when entries come in through Add or
 * RestoreData, and writes or reads the list as XML. Save appends Data/RecordedData under the
 * document root, with an empty Settings child and one Measured element per entry that the entry
 * fills itself. Load rebuilds entries from those Measured elements.
 */
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.AUDData.DataSets
{
    public class AMTASDataSet : List<AMTASData>, IDataSet
    {
        #region IDataset data
        public event DataSetChangedDelegate DataSetChanged;

        /// <summary>
        /// Hides List.Add with new, so a call made through a List&lt;AMTASData&gt; reference
        /// reaches the base method and raises no event.
        /// </summary>
        public new void Add(AMTASData amtasData)
        {
            base.Add(amtasData);
            DataSetChanged?.Invoke();
        }
        private void AmtasData_AmtasDataEvent()
        {
            DataSetChanged?.Invoke();
        }

        public void RestoreData(AMTASDataSet data)
        {
            foreach (AMTASData amtasData in data)
            {
                // Goes through the hiding Add, so DataSetChanged fires once per restored entry.
                this.Add(amtasData);
            }
        }
        public void ResetEvents()
        {

        }

        public void Save(XmlDocument xmlDoc)
        {
            XmlElement data = XmlHelper.AddElement(xmlDoc.DocumentElement, "Data");
            XmlElement recordedData = XmlHelper.AddElement(data, "RecordedData");
            XmlHelper.AddElement(recordedData, "Settings");

            // Writes from an array copy of the list, in list order.
            AMTASData[] dataArray = this.ToArray();
            foreach (AMTASData amtasData in dataArray)
            {
                XmlElement measured = XmlHelper.AddElement(recordedData, "Measured");
                amtasData.SaveData(measured);
            }
        }

        public void Load(XmlElement recordedElement)
        {
            XmlNodeList measuredDataNodes = XmlHelper.SelectNodes(recordedElement, "Measured");
            foreach (XmlElement measuredData in measuredDataNodes)
            {
                // Uses base.Add, so loading raises no DataSetChanged.
                base.Add(new AMTASData(measuredData, true));
            }
        }

        #endregion
    }
}
