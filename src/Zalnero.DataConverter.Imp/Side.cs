/*
 * Ear side codes: Unspecified 0, the default, then Left 1, Right 2, Both 3.
 */
namespace Zalnero.DataConverter.Imp {
    internal enum Side {

        Unspecified = 0,

        Left = 1,

        Right = 2,

        Both = 3,
    }
}
