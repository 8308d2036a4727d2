using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog choosing how a printed tympanogram's admittance axis is scaled: the standard range,
    /// fitted to the curve, as on the screen, or one of the fixed ranges (in ml or mmho).
    /// </summary>
    public class ZoomSelector : ChoiceSelector<ZoomFactor>
    {
        public ZoomSelector()
            : base(Resources.StringPrintZoomSelector, Resources.SetZoomFactor)
        {
            AddChoice(ZoomFactor.None, Resources.StringPrintZoomSelectorNone);
            AddChoice(ZoomFactor.Auto, Resources.StringPrintZoomSelectorAuto);
            AddChoice(ZoomFactor.Screen, Resources.StringPrintZoomSelectorSameAsScreen);
            AddChoice(ZoomFactor.Fixed0_1, Resources.StringPrintZoomSelectorFixed + " 0.1");
            AddChoice(ZoomFactor.Fixed0_2, Resources.StringPrintZoomSelectorFixed + " 0.2");
            AddChoice(ZoomFactor.Fixed0_3, Resources.StringPrintZoomSelectorFixed + " 0.3");
            AddChoice(ZoomFactor.Fixed0_4, Resources.StringPrintZoomSelectorFixed + " 0.4");
            AddChoice(ZoomFactor.Fixed0_5, Resources.StringPrintZoomSelectorFixed + " 0.5");
            AddChoice(ZoomFactor.Fixed2, Resources.StringPrintZoomSelectorFixed + " 2");
            AddChoice(ZoomFactor.Fixed4, Resources.StringPrintZoomSelectorFixed + " 4");
        }

        /// <summary>The scaling chosen; Undefined shows as the standard range.</summary>
        public ZoomFactor ZoomFactor
        {
            get { return Selected; }
            set { Selected = value == ZoomFactor.Undefined ? ZoomFactor.None : value; }
        }
    }
}
