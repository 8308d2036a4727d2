// Stand-in for Crownwood.DotNetMagic (the commercial DotNetMagic docking library, which no package
// registry serves): the drawing styles of its windows. The display wizard asks for style 4.
namespace Crownwood.DotNetMagic.Common
{
    /// <summary>
    /// How docking windows are drawn.
    /// </summary>
    public enum VisualStyle
    {
        IDE = 0,
        Plain = 1,
        Office2003 = 2,
        IDE2005 = 3,
        Office2007Blue = 4,
        Office2007Silver = 5,
        Office2007Black = 6,
    }
}
