namespace ZALNERO.VO.Common.Interfaces
{
	/// <summary>
	/// Common start and stop contract for components.
	/// </summary>
	public interface IBasicSubComponent
	{
		/// <summary>
		/// Starts this component.
		/// </summary>
		void Start();

		/// <summary>
		/// Stops this component.
		/// </summary>
		void Stop();
	}
}
