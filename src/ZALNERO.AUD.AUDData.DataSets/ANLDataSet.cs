/*
 * Keeps a list of ANL measurements and forwards each ANLDataEvent from an entry added through Add
 * as a DataSetChanged notification. Save and Load use the same Data/RecordedData/Measured layout
 * as the other data sets. Entries created by Load go in through base.Add, so they raise no event
 * and their later changes are not forwarded. ResetEvents detaches the forwarding handler from each
 * entry currently held.
 */
using System.Collections.Generic;
using System.Xml;

using ZALNERO.Common.XmlTools;

namespace ZALNERO.AUD.AUDData.DataSets
{
    public class ANLDataSet : List<ANLData>, IDataSet
    {
        #region IDataset data
        public event DataSetChangedDelegate DataSetChanged;

        /// <summary>
        /// Raises DataSetChanged before it subscribes to the entry. Adding the same entry twice
        /// subscribes twice, so each of its changes is forwarded twice.
        /// </summary>
        public new void Add(ANLData anlData)
        {
            base.Add(anlData);
            if (DataSetChanged != null)
                this.DataSetChanged();
            anlData.ANLDataEvent += AnlData_ANLDataEvent;
        }
        /// <summary>
        /// Ignores the sender and the change type; any entry change becomes one DataSetChanged
        /// call.
        /// </summary>
        private void AnlData_ANLDataEvent(ANLData sender, ANLDataChangeType changeType)
        {
            if (DataSetChanged != null)
                this.DataSetChanged();
        }

        public void RestoreData(ANLDataSet data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                this.Add(data[i]);
            }
        }
        /// <summary>
        /// Only removes the handlers. The entries stay in the list and DataSetChanged keeps its own
        /// subscribers.
        /// </summary>
        public void ResetEvents()
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].ANLDataEvent -= AnlData_ANLDataEvent;
            }
        }
        public void Save(XmlDocument xmlDoc)
        {
            XmlElement data = XmlHelper.AddElement(xmlDoc.DocumentElement, "Data");
            XmlElement recordedData = XmlHelper.AddElement(data, "RecordedData");
            XmlHelper.AddElement(recordedData, "Settings");

            ANLData[] dataArray = this.ToArray();
            foreach (ANLData anlData in dataArray)
            {
                XmlElement measured = XmlHelper.AddElement(recordedData, "Measured");
                anlData.SaveData(measured);
            }
        }

        public void Load(XmlElement recordedElement)
        {
            XmlNodeList measuredDataNodes =
                XmlHelper.SelectNodes(recordedElement, "Measured");
            foreach (XmlElement measuredData in measuredDataNodes)
            {
                ANLData data = new ANLData(measuredData, true);

                // base.Add skips both the event and the subscription.
                base.Add(data);
            }
        }
        #endregion
    }
}
