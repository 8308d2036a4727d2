/*
 * Dialog offering the two view angles, screen first, so a new dialog starts on Screen; setting
 * ViewAngle to a value not in the list keeps the current choice.
 */
using ZALNERO.IMP.ImpTestUIPrint.Data;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog choosing the angle a 3D wideband tympanogram is printed from.
    /// </summary>
    public class ViewAngleSelector : ChoiceSelector<ViewAngle>
    {
        /// <summary>
        /// One resource serves as both the window title and the caption of the list.
        /// </summary>
        public ViewAngleSelector()
            : base(Resources.SelectViewAngle, Resources.SelectViewAngle)
        {
            AddChoice(ViewAngle.Screen, Resources.StringPrintViewAngleScreen);
            AddChoice(ViewAngle.Isometric, Resources.StringPrintViewAngleIsometric);
        }

        public ViewAngle ViewAngle
        {
            get { return Selected; }
            set { Selected = value; }
        }
    }
}
