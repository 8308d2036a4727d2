// Stand-in for Crownwood.DotNetMagic (the DotNetMagic docking library, no package registry serves
// it): where a content is docked.
namespace Crownwood.DotNetMagic.Docking
{
    /// <summary>
    /// Where a content is docked in its manager's container.
    /// </summary>
    public enum State
    {
        Floating = 0,
        DockTop = 1,
        DockBottom = 2,
        DockLeft = 3,
        DockRight = 4,
    }
}
