/*
 * Callback signature whose handlers can set the ref flag to request cancellation.
 */
namespace ZALNERO.Common.DatabaseExtensions
{
    public delegate void CurrentClientChangingDelegate(ref bool cancel);
    
}
