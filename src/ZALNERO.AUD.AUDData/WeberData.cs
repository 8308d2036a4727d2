/*
 * Holds the Weber test result: one ear side and a curve of WeberPoints keyed by integer frequency.
 * AddThreshold updates the point at a matching frequency or inserts a new one and re-sorts. Both
 * AddThreshold and RemoveThreshold raise WeberDataChanged. LoadData and SaveData use a Weber
 * element with EarSide and WeberPoint children and en-us number formatting. Clone copies each
 * point so the copy's curve can change independently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Xml;

using ZALNERO.Common.XmlTools;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

using System.Globalization;

namespace ZALNERO.AUD.AUDData
{
    public class WeberData : TestData, ICloneable
    {
        EarSide earside = EarSide.Both;
        /// <summary>
        /// AddThreshold keeps this sorted by ascending frequency. LoadData appends in file order
        /// without sorting.
        /// </summary>
        List<WeberPoint> curve = new List<WeberPoint>();

        public WeberData(bool readOnly)
            : base(readOnly)
        {
        }
        public override TestType TestType => TestType.Weber;
        public IEnumerable<WeberPoint> Curve => curve;
        /// <summary>
        /// Returns the first point at the frequency, or null if there is none.
        /// </summary>
        public WeberPoint FindThreshold(int frequency)
        {
            return curve.FirstOrDefault(n => n.Frequency == frequency);
        }
        public void AddThreshold(WeberPoint threshold)
        {
            // An existing point is updated in place, so any reference to it sees the new values.
            // Its position is unchanged because the frequency is equal.
            WeberPoint existingThreshold = FindThreshold(threshold.Frequency);
            if (existingThreshold != null)
            {
                existingThreshold.Intensity = threshold.Intensity;
                existingThreshold.Status = threshold.Status;
                existingThreshold.Input = threshold.Input;
                existingThreshold.Frequency = threshold.Frequency;
            }
            else
            {
                curve.Add(threshold);
                // List.Sort uses WeberPoint.CompareTo, giving ascending frequency.
                curve.Sort();
            }
            // Fires with Changed for both update and insert. It passes the argument, which in the
            // update case is not the object stored in the curve.
            WeberDataChanged?.Invoke(this, WeberDataChangeType.Changed, threshold);
        }
        /// <summary>
        /// Returns true if a point was removed. Only the first point with that frequency goes.
        /// </summary>
        public bool RemoveThreshold(int frequency)
        {
            WeberPoint threshold = this.FindThreshold(frequency);
            if (threshold != null)
            {
                curve.Remove(threshold);
                WeberDataChanged?.Invoke(this, WeberDataChangeType.Removed, threshold);
            }
            return threshold != null;
        }
        public override void LoadData(XmlElement root)
        {
            // en-us fixes '.' as the decimal separator regardless of the machine's culture,
            // matching SaveData.
            CultureInfo cu = new System.Globalization.CultureInfo("en-us");
            Earside = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Weber/EarSide").InnerText);

            XmlNodeList pointNodes = XmlHelper.SelectNodes(root, "Weber/WeberPoint");
            for (int i = 0; i < pointNodes.Count; i++)
            {
                WeberPoint currentPoint = new WeberPoint();
                // Parsed as double, then truncated: "1000.7" becomes 1000.
                currentPoint.Frequency = (int)double.Parse(XmlHelper.SelectSingleNode((XmlElement)pointNodes[i], "Frequency").InnerText, cu);
                currentPoint.Intensity = double.Parse(XmlHelper.SelectSingleNode((XmlElement)pointNodes[i], "Intensity").InnerText, cu);
                currentPoint.Status = (ThresholdStatus)Enum.Parse(typeof(ThresholdStatus), XmlHelper.SelectSingleNode((XmlElement)pointNodes[i], "ThresholdStatus").InnerText);
                
                // Input is optional and defaults to None.
                if (XmlHelper.SelectSingleNode((XmlElement)pointNodes[i], "Input") != null)
                    currentPoint.Input = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode((XmlElement)pointNodes[i], "Input").InnerText);
                else
                    currentPoint.Input = InputTypes.None;

                // The curve is not cleared first, and nothing here checks for duplicates, sorts or
                // raises an event.
                curve.Add(currentPoint);
            }
        }
        public EarSide Earside
        {
            get { return earside; }
            set { this.earside = value; }
        }

        public override XmlElement SaveData(XmlElement measuredElement)
        {
            CultureInfo cu = new System.Globalization.CultureInfo("en-us");
            XmlElement weberNode = XmlHelper.AddElement(measuredElement, "Weber");
            XmlHelper.AddElement(weberNode, "EarSide", this.Earside.ToString());
            foreach (WeberPoint currentPoint in curve)
            {
                XmlElement pointElement = XmlHelper.AddElement(weberNode, "WeberPoint");
                XmlHelper.AddElement(pointElement, "Frequency", currentPoint.Frequency.ToString(cu));
                XmlHelper.AddElement(pointElement, "Intensity", currentPoint.Intensity.ToString(cu));
                XmlHelper.AddElement(pointElement, "ThresholdStatus", currentPoint.Status.ToString());
                XmlHelper.AddElement(pointElement, "Input", currentPoint.Input.ToString());
            }

            // Returns the element passed in, not the new Weber child.
            return measuredElement;
        }

        #region ICloneable Members
        /// <summary>
        /// Hides the base Clone with new, so a call through a TestData reference runs the base
        /// version instead of this one. The copy is writable and gets its own list of cloned
        /// points. Event subscribers are copied with the other fields.
        /// </summary>
        public new Object Clone()
        {
            WeberData result = this.MemberwiseClone() as WeberData;
            result.readOnly = false;
            result.curve = new List<WeberPoint>();
            foreach (WeberPoint threshold in this.curve)
            {
                result.curve.Add((WeberPoint)threshold.Clone());
            }
            return result;
        }
        #endregion

        internal WeberData CloneAsWritable()
        {
            // Clone already clears readOnly; this repeats it.
            WeberData result = (WeberData)this.Clone();
            result.readOnly = false;
            return result;
        }

        public event WeberDataChangedDelegate WeberDataChanged;
        internal void ResetEvent()
        {
            // Drops every subscriber at once.
            WeberDataChanged = null;
        }
    }
}
