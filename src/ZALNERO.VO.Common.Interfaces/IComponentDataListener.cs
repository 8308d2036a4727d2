/*
 * Declares the single callback that hands a listener one camera data set.
 */
namespace ZALNERO.VO.Common.Interfaces
{
	public interface IComponentDataListener
	{
		void ReceiveData(ICameraData dataSet);
	}
}
