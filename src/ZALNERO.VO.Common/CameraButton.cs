/*
 * Connects to a camera button and raises parameterless pressed and clicked events; Connect and
 * Disconnect return a bool.
 */
namespace ZALNERO.VO.Common
{
	public delegate void ButtonPressedDelegate();
	public delegate void ButtonClickedDelegate();

	public interface ICameraButton
	{
		bool Connect();
		bool Disconnect();

		event ButtonClickedDelegate ButtonClicked;
		event ButtonPressedDelegate ButtonPressed;
	}

}
