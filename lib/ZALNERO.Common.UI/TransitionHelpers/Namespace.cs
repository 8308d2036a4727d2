// Files name this namespace in a using directive and take nothing from it.
namespace ZALNERO.Common.UI.TransitionHelpers
{
}
