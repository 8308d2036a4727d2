// Stand-in for Franson BlueTools (Bluetooth stack), which no package registry here serves: a system without a usable Bluetooth radio.
namespace Franson.BlueTools
{
    /// <summary>
    /// Receives a Bluetooth stack event.
    /// </summary>
    public delegate void BlueToolsEventHandler(object sender, BlueToolsEventArgs eventArgs);
}
