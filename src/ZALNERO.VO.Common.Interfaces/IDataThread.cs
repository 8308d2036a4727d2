/*
 * A start/stop worker that raises ThreadDataReadyEvent with camera data; unlike IDataSource it
 * does not extend IBasicSubComponent.
 */
namespace ZALNERO.VO.Common.Interfaces
{
	public delegate void ThreadDataEventHandler(ICameraData cameraData);

	public interface IDataThread
	{
		event ThreadDataEventHandler ThreadDataReadyEvent;
		void Start();
		void Stop();
	}
}
