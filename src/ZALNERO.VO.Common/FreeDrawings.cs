/*
 * Describes free-hand drawing: IFreeStroke is a list exposing current and last points, color,
 * width and rotation about a center; IFreeStrokeData is a list exposing its current stroke,
 * cloning, and XML save and load.
 */
using System.Collections;
using System.Drawing;
using System.Xml;

namespace ZALNERO.VO.Common
{
	public interface IFreeStroke:IList
	{
		Point CurrentPoint { get; }
		Point LastPoint { get; }
		Color LineColor { get; set; }
		int Width { get; set; }

		void Rotate(Point center, int angle);
	}
	

	public interface IFreeStrokeData : IList
	{
		object Clone();

		IFreeStroke Current { get; }

		void SaveToXML(XmlElement toneElement);
		void LoadFromXML(XmlElement toneElement);
	}
}
