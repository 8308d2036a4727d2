namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The size of the splash window that <see cref="Splash"/> shows.
    /// </summary>
    public enum SplashSize
    {
        Small = 0,
        Large = 1,
    }
}
