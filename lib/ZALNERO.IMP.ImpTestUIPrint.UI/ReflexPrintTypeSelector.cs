using Resources = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
    /// <summary>
    /// Dialog choosing whether a reflex test prints as the matrix of curves or as a table.
    /// </summary>
    public class ReflexPrintTypeSelector : ChoiceSelector<ReflexPrintType>
    {
        public ReflexPrintTypeSelector()
            : base(Resources.StringPrintSelectPrintType, Resources.StringPrintReflexPrintType)
        {
            AddChoice(ReflexPrintType.Matrix, Resources.StringPrintMatrix);
            AddChoice(ReflexPrintType.Table, Resources.StringPrintTable);
        }

        public ReflexPrintType ReflexPrintType
        {
            get { return Selected; }
            set { Selected = value; }
        }
    }
}
