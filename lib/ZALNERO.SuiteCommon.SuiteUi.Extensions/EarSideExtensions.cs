using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.SuiteCommon.SuiteUi.Extensions
{
    /// <summary>
    /// Pictures and colours of the ear sides.
    /// </summary>
    public static class EarSideExtensions
    {
        /// <summary>
        /// The ear's picture for an ear button: blue for the left ear, red for the right, both ears for
        /// both; null for any other side.
        /// </summary>
        public static Image ToImage(this EarSide earSide)
        {
            switch (earSide)
            {
                case EarSide.Left:
                    return Resources.Ear_blue_32x32;
                case EarSide.Right:
                    return Resources.Ear_red_32x32;
                case EarSide.Both:
                    return Resources.Ear_both_32x32;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The ear's colour: blue for the left ear, red for the right; no colour of its own (empty)
        /// for any other side.
        /// </summary>
        public static Color ToColor(this EarSide earSide)
        {
            switch (earSide)
            {
                case EarSide.Left:
                    return Color.Blue;
                case EarSide.Right:
                    return Color.Red;
                default:
                    return Color.Empty;
            }
        }
    }
}
