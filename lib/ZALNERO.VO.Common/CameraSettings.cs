namespace ZALNERO.VO.Common
{
    /// <summary>
    /// The settings a camera runs with (ICamera.Settings).
    /// </summary>
    public class CameraSettings
    {
    }
}
