using System;
using System.Collections.Generic;
using System.Linq;


using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;


namespace ZALNERO.AUD.AUDData.DataSets
{
    /// <summary>
    /// Represents the speech dataset.
    /// </summary>
    public class SpeechDataSet : List<SpeechData>, IDataSet, ISpeechDataSet
    {
        /// <summary>
        /// Occurs when [speech data removed].
        /// </summary>
        public event SpeechDataRemovedDelegate SpeechDataRemoved;

        /// <summary>
        /// Occurs when [speech data added].
        /// </summary>
        public event SpeechDataAddedDelegate SpeechDataAdded;

        /// <summary>
        /// Adds the specified speech data.
        /// </summary>
        /// <param name="speechData">The speech data.</param>
        public new void Add(SpeechData speechData)
        {
            // 'new' hides List.Add. Calls made through a List<SpeechData> or base reference add
            // the item without events or subscription.
            base.Add(speechData);

            if (SpeechDataAdded != null)
                SpeechDataAdded(this, speechData);
            // The set subscribes after the item is in the list. Any later point edit inside the
            // curve is then re-raised as SpeechDataSetChanged and DataSetChanged.
            speechData.SpeechDataChanged += new SpeechDataChangedDelegate(SpeechDataSpeechDataChanged);
            if (DataSetChanged != null)
                DataSetChanged();
        }

        /// <summary>
        /// Occurs when [speech data set changed].
        /// </summary>
        public event SpeechDataSetChangedDelegate SpeechDataSetChanged;

        /// <summary>
        /// Speeches the data speech data changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="changeType">Type of the change.</param>
        /// <param name="speechPoint">The speech point.</param>
        private void SpeechDataSpeechDataChanged(SpeechData sender, SpeechDataChangeType changeType, ISpeechPoint speechPoint)
        {
            if (SpeechDataSetChanged != null)
                SpeechDataSetChanged();
            if (DataSetChanged != null)
                DataSetChanged();
        }

        /// <summary>
        /// Removes the specified speech data.
        /// </summary>
        /// <param name="speechData">The speech data.</param>
        public new void Remove(SpeechData speechData)
        {
            // Hides List.Remove in the same way. The SpeechDataChanged handler attached in Add is
            // left on the removed curve.
            base.Remove(speechData);
            if (SpeechDataRemoved != null)
                SpeechDataRemoved(this, speechData);
            if (DataSetChanged != null)
                DataSetChanged();
        }

        /// <summary>
        /// Removes the curve.
        /// </summary>
        /// <param name="earSide">The ear side.</param>
        /// <param name="conductionType">Type of the conduction.</param>
        public Boolean RemoveCurve(EarSide earSide, int score, int intensity, ConductionTypes conductionType)
        {
            // FindPoint returning Int32.MinValue means the curve has no point at this intensity
            // and score.
            IEnumerable<SpeechData> query = this.Where(n => n.EarSide == earSide && n.FindPoint(intensity, score) != Int32.MinValue);
            // Conduction is only a tie-breaker when several curves on this ear hold the point. If
            // none of them has that conduction, the query is empty and nothing is removed.
            if (query.Count() > 1) query = query.Where(n => n.Conduction == conductionType);
            SpeechData result = query.FirstOrDefault();

            if (result != null)
            {
                this.Remove(result);
                return true;
            }
            else
            {
                // Listeners are told of a change even when no curve matched and false is returned.
                if (DataSetChanged != null)
                    DataSetChanged();
                return false;
            }
        }

        /// <summary>
        /// Gets the sorted list.
        /// </summary>
        public List<SpeechData> GetSortedList()
        {
            // OrderBy is stable, so curves with equal ear and measurement type keep their
            // insertion order.
            return this.OrderBy(q => q.EarSide).ThenBy(w => w.Measurementtype).ToList();
        }

        /// <summary>
        /// Restores the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void RestoreData(SpeechDataSet data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // Handlers left over from a previous owner are dropped before Add attaches this
                // set's own handler. This keeps one curve change from notifying several sets.
                data[i].ResetEvent();
                this.Add(data[i]);
            }
        }

        /// <summary>
        /// Removes the threshold.
        /// </summary>
        /// <param name="earSide">The ear side.</param>
        /// <param name="conductionType">Type of the conduction.</param>
        public Boolean RemoveThreshold(EarSide earSide, int score, int intensity, ConductionTypes conductionType)
        {
            // Same lookup as RemoveCurve, but only the matching point is deleted and the curve
            // stays in the set. Events here come from the curve's own change notification.
            IEnumerable<SpeechData> query = this.Where(n => n.EarSide == earSide && n.FindPoint(intensity, score) != Int32.MinValue);
            if (query.Count() > 1) query = query.Where(n => n.Conduction == conductionType);
            SpeechData result = query.FirstOrDefault();

            if (result != null)
            {
                result.DeleteThreshold(intensity, score);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Removes the threshold.
        /// </summary>
        /// <param name="speechPoint">The speech point.</param>
        public Boolean RemoveThreshold(SpeechPoint speechPoint)
        {
            // Finds the owning curve by Contains, which uses the point's equality. A point that is
            // equal but not held by any curve returns false.
            SpeechData sd = this.FirstOrDefault(n => n.Curve.Contains(speechPoint));
            if (sd == null)
                return false;
            else
            {
                sd.DeleteThreshold(speechPoint.Intensity, speechPoint.Score);
                return true;
            }
        }

        /// <summary>
        /// Finds the speech point.
        /// </summary>
        /// <param name="score">The score.</param>
        /// <param name="intensity">The intensity.</param>
        /// <param name="conductionTypes">The conduction types.</param>
        public ISpeechPoint FindSpeechPoint(EarSide earSide, int score, int intensity, ConductionTypes conductionTypes, int radius)
        {
            // Ear and conduction narrow the result only while some curve still matches. If no
            // curve on the requested ear has a point in range, a point on the other ear is
            // returned instead of null.
            IEnumerable<SpeechData> query = this.Where(n => n.Curve.Any(m => InsideRadius(m, score, intensity, radius)));
            if (query.Count() > 0) query = query.Where(n => n.EarSide == earSide);
            // The conduction filter works the same way: it is skipped when it would leave no
            // curve, so conduction only decides between curves that already passed the ear step.
            if (query.Count() > 0) query = query.Where(n => n.Conduction == conductionTypes);

            if (query.Count() == 0)
                return null;
            else return query.First().Curve.First(n => InsideRadius(n, score, intensity, radius));
        }


        public Dictionary<SpeechData, ISpeechPoint> FindSpeechPoints(int score, int intensity, int radius)
        {
            Dictionary<SpeechData, ISpeechPoint> speechPoints = new Dictionary<SpeechData, ISpeechPoint>();
            foreach (var item in this.Where(n => n.Curve.Any(m => InsideRadius(m, score, intensity, radius))))
            {
                // One entry per curve, keyed by the curve, holding its first point in range.
                // Curves with no point in range are left out, so the result can be empty.
                speechPoints.Add(item, item.Curve.First(n => InsideRadius(n, score, intensity, radius)));
            }
            return speechPoints;
        }

        public Dictionary<SpeechData, ISpeechPoint> FindSpeechPoints(int score, int intensity, int radius, EarSide earside)
        {
            Dictionary<SpeechData, ISpeechPoint> speechPoints = new Dictionary<SpeechData, ISpeechPoint>();
            // Same as the overload above, limited to one ear with no fallback to the other.
            foreach (var item in this.Where(n => n.Curve.Any(m => InsideRadius(m, score, intensity, radius)) && n.EarSide == earside))
            {
                speechPoints.Add(item, item.Curve.First(n => InsideRadius(n, score, intensity, radius)));
            }
            return speechPoints;
        }

        /// <summary>
        /// Insides the radius.
        /// </summary>
        /// <param name="speechPoint">The speech point.</param>
        /// <param name="score">The score.</param>
        /// <param name="intensity">The intensity.</param>
        private static Boolean InsideRadius(ISpeechPoint speechPoint, int score, int intensity, int radius)
        {
            // Strict comparison, so a point exactly on the circle is outside. Example: point
            // (intensity 50, score 80), click at (53, 84): distance is 5, so with radius 5 it does
            // not match, and with radius 6 it does.
            return Math.Sqrt(Math.Pow(speechPoint.Intensity - intensity, 2) + Math.Pow(speechPoint.Score - score, 2)) < radius;
        }


        #region IDataSet Members

        public event DataSetChangedDelegate DataSetChanged;

        #endregion
        #region IDataSet Members


        public void ResetEvents()
        {
            // Only the add and remove subscribers are cleared. DataSetChanged and
            // SpeechDataSetChanged subscribers stay attached.
            this.SpeechDataRemoved = null;
            this.SpeechDataAdded = null;
            foreach (SpeechData speechData in this)
                speechData.ResetEvent();
        }

        #endregion
    }
}
