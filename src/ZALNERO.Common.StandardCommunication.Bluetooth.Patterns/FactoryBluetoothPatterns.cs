/*
 * Creates a send pattern and wires it between a sender and the caller's success and failure
 * callbacks.
 */
namespace ZALNERO.Common.StandardCommunication.Bluetooth.Patterns
{
    internal class FactoryBluetoothPatterns
    {
        public FactoryBluetoothPatterns()
        {
        }

        public T GetPattern<T>(ref System.Action sendSuccessTargetMethod, ref System.Action sendFailedTargetMethod,
                               SendCommandAction sendCommandActionMethod) where T : IBluetoothPattern, new()
        {
            var pattern = new T();
            IBluetoothPattern patternInterface = pattern;
            patternInterface.SendCommandTargetAction += new SendCommandAction(sendCommandActionMethod);
            // The ref parameters let += change the caller's own delegate variables, so each call
            // adds one more pattern's handlers to them.
            sendSuccessTargetMethod += patternInterface.SendSuccess;
            sendFailedTargetMethod += patternInterface.SendFailed;
            return pattern;
        }
    }
}
