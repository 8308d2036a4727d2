/*
 * Declares a filename callback for captured video and a comparable record exposing its Video
 * string.
 */
namespace ZALNERO.VO.Common
{
	public delegate void VideoCapturedDelegate(string filename);

	public interface IVideoData
	{
		string Video { get; }
		int CompareTo(object obj);
	}

}
