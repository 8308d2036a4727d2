using ZALNERO.VO.Common.Interfaces;

namespace ZALNERO.VO.Common.Model
{
    /// <summary>
    /// A thread that a ThreadControl starts and stops with the others of its group; the camera
    /// driver's threads derive from it and deliver their frames through ThreadDataReadyEvent.
    /// </summary>
    public abstract class DataThread : IDataThread
    {
        public abstract event ThreadDataEventHandler ThreadDataReadyEvent;

        public abstract void Start();

        public abstract void Stop();
    }
}
