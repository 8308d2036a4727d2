using System.Drawing;
using System.Drawing.Imaging;

namespace ZALNERO.Common.IaGraph
{
    /// <summary>
    /// A marker drawn as a picture (such as an audiogram symbol), scaled by Scale, with TransParentColor
    /// left out.
    /// </summary>
    public class BitmapMarker : Marker
    {
        public BitmapMarker()
        {
            Scale = 1;
            TransParentColor = Color.Empty;
        }

        public Bitmap Bitmap { get; set; }

        /// <summary>
        /// The factor the picture is drawn at (2.0 draws it twice its size).
        /// </summary>
        public double Scale { get; set; }

        /// <summary>
        /// The picture colour that is not drawn; Empty draws every colour.
        /// </summary>
        public Color TransParentColor { get; set; }

        internal override SizeF PickSize
        {
            get { return Bitmap == null ? base.PickSize : new SizeF((float)(Bitmap.Width * Scale), (float)(Bitmap.Height * Scale)); }
        }

        protected internal override void Draw(Graphics graphics, PointF place, Font defaultFont)
        {
            if (Bitmap == null)
            {
                return;
            }
            RectangleF box = GraphDrawing.Align(place, PickSize, Alignment);
            var target = new Rectangle((int)box.X, (int)box.Y, (int)box.Width, (int)box.Height);
            using (var attributes = new ImageAttributes())
            {
                if (!TransParentColor.IsEmpty)
                {
                    attributes.SetColorKey(TransParentColor, TransParentColor);
                }
                graphics.DrawImage(Bitmap, target, 0, 0, Bitmap.Width, Bitmap.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            if (Bitmap != null)
            {
                Bitmap.Dispose();
                Bitmap = null;
            }
        }
    }
}
