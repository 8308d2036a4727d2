namespace ZALNERO.Titan.Suite.Impedance.WBT
{
	using System.Collections.Generic;
	using System.Linq;

	using ZALNERO.Common.GeneralSuiteAndModuleInterface;

	/// <summary>
	/// Helpers for picking and checking graph points on XYPoint data.
	/// </summary>
	public static class WBTExtensions
	{
		/// <summary>
		/// Check if a point is valid as a menieres point
		/// </summary>
		public static bool IsValidMenieresPoint(this XYPoint point)
		{
			// A point counts as valid only when both X and Y are numbers; a point with
			// either NaN is rejected.
			return !double.IsNaN(point.X) && !double.IsNaN(point.Y);
		}

		/// <summary>
		/// Gets the point whose X value is closest to xValue
		/// </summary>
		public static XYPoint GetAt(this IList<XYPoint> data, double xValue)
		{
			// A null or empty list returns a new default XYPoint rather than throwing.
			XYPoint p = new XYPoint();
			if ((data == null) || (data.Count == 0)) {
				return p;
			}
			// On a tie the later point wins, because the current point is kept only when it is
			// strictly closer. For X values 1 and 3 and xValue 2, the result is the point at 3.
			p = data.Aggregate((current, next) => System.Math.Abs(current.X - xValue) < System.Math.Abs(next.X - xValue) ? current : next);
			return p;
		}
	}
}
