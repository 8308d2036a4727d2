namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A horizontal scroll bar drawn in the suite's colours. Its <see cref="PaintTypes"/> also
    /// name how a <see cref="ScrollPanel"/> paints its background.
    /// </summary>
    public class HScrollBar : ScrollBarBase
    {
        /// <summary>
        /// The ways a scrolling area paints its background.
        /// </summary>
        public enum PaintTypes
        {
            Default,
            Window_Paint,
            Opaque,
            Mixed,
        }

        protected override bool Vertical => false;
    }
}
