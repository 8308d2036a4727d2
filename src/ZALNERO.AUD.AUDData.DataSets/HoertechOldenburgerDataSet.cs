/*
 * Wraps an ObservableCollection of HoertechOldenburger entries behind an IList property. Every
 * collection change, whether add, remove, replace, move or reset, is turned into a DataSetChanged
 * call. ResetEvents does nothing here.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ZALNERO.AUD.AUDData.DataSets
{
    public class HoertechOldenburgerDataSet : IDataSet
	{
		public event DataSetChangedDelegate DataSetChanged;

        public IList<HoertechOldenburgerData> DataSet { get; private set; }

        public HoertechOldenburgerDataSet()
        {
            // The setter is private and only this constructor assigns it, so the cast on the next
            // line always finds an ObservableCollection.
            DataSet = new ObservableCollection<HoertechOldenburgerData>();
            (DataSet as ObservableCollection<HoertechOldenburgerData>).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (DataSetChanged != null)
                this.DataSetChanged();
        }

        public void ResetEvents()
        {
        }
	}
}
