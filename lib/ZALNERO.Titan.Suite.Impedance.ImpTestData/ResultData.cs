using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The measured curve of one test data line: its points (pressure or time against admittance),
    /// the phase of each point, and the pressure of the latest measurement with the pressure it
    /// aimed at.
    /// </summary>
    public class ResultData
    {
        private readonly List<XYPoint> dataList = new List<XYPoint>();
        private readonly List<double> phaseList = new List<double>();
        private int measuredPressure;
        private int targetPressure;

        /// <summary>
        /// The points themselves, not a copy.
        /// </summary>
        public List<XYPoint> DataList
        {
            get { return dataList; }
        }

        /// <summary>
        /// Adds a point and gives the number of points.
        /// </summary>
        public int AddXYPoint(XYPoint point)
        {
            lock (dataList)
            {
                dataList.Add(point);
                return dataList.Count;
            }
        }

        public void AddPhase(double value)
        {
            lock (phaseList)
            {
                phaseList.Add(value);
            }
        }

        /// <summary>
        /// Removes the points and their phases.
        /// </summary>
        public void ClearResultData()
        {
            lock (dataList)
            {
                dataList.Clear();
            }
            lock (phaseList)
            {
                phaseList.Clear();
            }
        }

        public int GetCount()
        {
            return dataList.Count;
        }

        public double GetX(int index)
        {
            return dataList[index].X;
        }

        public double GetY(int index)
        {
            return dataList[index].Y;
        }

        /// <summary>
        /// The phases themselves, not a copy; one a point when phases are measured.
        /// </summary>
        public List<double> GetPhase()
        {
            return phaseList;
        }

        public double GetPhase(int index)
        {
            return phaseList[index];
        }

        /// <summary>
        /// X of the last point; NaN when there is none.
        /// </summary>
        public double GetLastX()
        {
            return dataList.Count > 0 ? dataList[dataList.Count - 1].X : double.NaN;
        }

        /// <summary>
        /// Y of the last point; NaN when there is none.
        /// </summary>
        public double GetLastY()
        {
            return dataList.Count > 0 ? dataList[dataList.Count - 1].Y : double.NaN;
        }

        /// <summary>
        /// The last phase; NaN when there is none.
        /// </summary>
        public double GetLastPhase()
        {
            return phaseList.Count > 0 ? phaseList[phaseList.Count - 1] : double.NaN;
        }

        /// <summary>
        /// Keeps the pressure just measured and the pressure the pump was driving to.
        /// </summary>
        public void NewPressureMeasurement(int measured, int target)
        {
            measuredPressure = measured;
            targetPressure = target;
        }

        public int GetMeasuredPressure()
        {
            return measuredPressure;
        }

        public int GetTargetPressure()
        {
            return targetPressure;
        }

        /// <summary>
        /// A copy with its own lists: later points added to this one do not reach the copy.
        /// </summary>
        public ResultData Copy()
        {
            var copy = new ResultData();
            lock (dataList)
            {
                copy.dataList.AddRange(dataList);
            }
            lock (phaseList)
            {
                copy.phaseList.AddRange(phaseList);
            }
            copy.measuredPressure = measuredPressure;
            copy.targetPressure = targetPressure;
            return copy;
        }

        /// <summary>
        /// A copy of the points, as measured when positiveValue is true, with Y negated otherwise (to
        /// draw the curve below the axis).
        /// </summary>
        public List<XYPoint> GetCopyOfDataList(bool positiveValue)
        {
            var result = new List<XYPoint>();
            foreach (XYPoint point in dataList)
            {
                result.Add(new XYPoint(point.X, positiveValue ? point.Y : -point.Y));
            }
            return result;
        }
    }
}
