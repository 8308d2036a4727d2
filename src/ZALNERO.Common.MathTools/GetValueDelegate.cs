/*
 * Callback type that turns one point of type T into a double.
 */
namespace ZALNERO.Common.MathTools
{
    public delegate double GetValueDelegate<T>(T point);
}
