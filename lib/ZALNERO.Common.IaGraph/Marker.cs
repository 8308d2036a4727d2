using System;
using System.Drawing;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// Something a chart draws at one position of a coordinate system. A marker made movable can be
    /// dragged with the mouse along the allowed directions; every change of its position raises MarkerMoved
    /// and redraws its chart.
    /// </summary>
    public abstract class Marker : IDisposable
    {
        private XYPoint position;

        protected Marker()
        {
            Color = Color.Black;
            Alignment = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Raised with the new position whenever the position changes, by code or by dragging.
        /// </summary>
        public event MarkerMovedEventHandler MarkerMoved;

        public XYPoint Position
        {
            get
            {
                return position;
            }
            set
            {
                bool changed = value.X != position.X || value.Y != position.Y;
                position = value;
                if (changed && MarkerMoved != null)
                {
                    MarkerMoved(value);
                }
                if (changed)
                {
                    Parent?.UpdateUi();
                }
            }
        }

        public CoordinateSystem CoordinateSystem { get; set; }

        public Color Color { get; set; }

        /// <summary>
        /// A hidden marker stays in its chart but is neither drawn nor dragged.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// How the marker is placed against its position.
        /// </summary>
        internal ContentAlignment Alignment { get; set; }

        internal bool MovableX { get; set; }

        internal bool MovableY { get; set; }

        internal Chart Parent { get; set; }

        /// <summary>
        /// Takes the marker out of its chart.
        /// </summary>
        public virtual void Dispose()
        {
            if (Parent != null && Parent.MarkerExist(this))
            {
                Parent.RemoveMarker(this);
            }
        }

        /// <summary>
        /// Draws the marker at its place in the plot area.
        /// </summary>
        protected internal abstract void Draw(Graphics graphics, PointF place, Font defaultFont);

        /// <summary>
        /// The size of the marker around its place, used to pick it with the mouse.
        /// </summary>
        internal virtual SizeF PickSize
        {
            get { return new SizeF(12, 12); }
        }
    }
}
