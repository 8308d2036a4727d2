/*
 * Ear choice codes: Undefined -1, Right 0, Left 1, Both 2.
 */
namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
    public enum EarSide
    {
        Undefined = -1,
        Right = 0,
        Left,
        Both
    }
}
