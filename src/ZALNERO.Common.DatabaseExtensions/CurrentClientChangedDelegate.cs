/*
 * Parameterless callback signature raised after the current client has changed.
 */
namespace ZALNERO.Common.DatabaseExtensions
{
    public delegate void CurrentClientChangedDelegate();
}
