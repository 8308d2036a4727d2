using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog choosing the ear a print element shows: right or left, and both where the element
    /// can show both.
    /// </summary>
    public class EarSideSelector : ChoiceSelector<EarSide>
    {
        /// <param name="showBothEarSideChoice">true to offer both ears as well.</param>
        public EarSideSelector(bool showBothEarSideChoice)
            : base(Resources.StringPrintSelectEarSide, Resources.SelectEarSide)
        {
            AddChoice(EarSide.Right, Resources.StringRight);
            AddChoice(EarSide.Left, Resources.StringLeft);
            if (showBothEarSideChoice)
            {
                AddChoice(EarSide.Both, Resources.StringBoth);
            }
        }

        public EarSide EarSide
        {
            get { return Selected; }
            set { Selected = value; }
        }
    }
}
