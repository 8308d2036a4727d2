namespace ZALNERO.Common.OtoAccessModuleProxyNext
{
    /// <summary>
    /// Called when the client application has been activated
    /// </summary>
    public delegate void ActivateDelegate();
}
