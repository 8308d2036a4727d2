/*
 * A startable, stoppable recorder whose output file path can be read and set.
 */
namespace ZALNERO.VO.Common.Interfaces
{
	public interface IVideoRecorder : IBasicSubComponent
	{
		string FilePath { get; set; }
	}
}
