using System.Drawing;

namespace ZALNERO.Common.IaGraph3D
{
    /// <summary>
    /// Something a 3D chart draws in its projected cube.
    /// </summary>
    public abstract class Curve3D
    {
        protected Curve3D()
        {
            Visible = true;
        }

        /// <summary>
        /// An invisible curve stays in its chart but is not drawn.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// The chart the curve was added to.
        /// </summary>
        internal Chart3dControl Parent { get; set; }

        /// <summary>
        /// Draws the curve with the chart's projection.
        /// </summary>
        internal abstract void Draw(Graphics graphics, Projection projection);
    }
}
