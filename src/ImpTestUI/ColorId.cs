/*
 * Internal colour choice; Undefined is first, so an unset value reads Undefined.
 */
namespace ImpTestUI
{
  internal enum ColorId { Undefined, MultiColor, LeftColor, RightColor };
}
