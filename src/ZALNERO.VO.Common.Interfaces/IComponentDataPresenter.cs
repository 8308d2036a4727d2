/*
 * Registers and removes data providers and listeners; only RegisterListener reports an outcome, as
 * a bool, and Clear takes no argument.
 */
namespace ZALNERO.VO.Common.Interfaces
{
	public interface IComponentDataPresenter
	{
		void RegisterProvider(IDataSource provider);
		bool RegisterListener(IComponentDataListener listener);
		void UnRegisterListener(IComponentDataListener listener);
		void UnRegisterProvider(IDataSource provider);
		void Clear();
	}
}
