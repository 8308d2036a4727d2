/*
 * Public control size choice; Undefined is first, so unset fields read Undefined.
 */
namespace ImpTestUI
{
  public enum TitanControlSize { Undefined, Large, Medium, Small };
}
