/*
 * A startable, stoppable component that raises DataReadyEvent carrying each camera data set.
 */
namespace ZALNERO.VO.Common.Interfaces
{
	public delegate void ComponentEventHandler(ICameraData cameraData);
	public interface IDataSource : IBasicSubComponent
	{
		event ComponentEventHandler DataReadyEvent;
	}
}
