using System;
using System.Drawing;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A button whose image can have one colour shown transparent
    /// (<see cref="ImageTransparentColor"/>).
    /// </summary>
    public class Button : System.Windows.Forms.Button
    {
        private Color imageTransparentColor = Color.Empty;
        private Image shownImage;

        /// <summary>
        /// The colour of <see cref="System.Windows.Forms.ButtonBase.Image"/> drawn transparent;
        /// <see cref="Color.Empty"/> draws the image as it is.
        /// </summary>
        public Color ImageTransparentColor
        {
            get
            {
                return imageTransparentColor;
            }

            set
            {
                imageTransparentColor = value;
                ApplyTransparentColor();
            }
        }

        /// <summary>
        /// On a <see cref="GradientForm"/> the form's result is given once the click's handlers have returned.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (FindForm() is GradientForm form)
            {
                form.HandleClick(() => base.OnClick(e));
            }
            else
            {
                base.OnClick(e);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ApplyTransparentColor();
        }

        /// <summary>
        /// Replaces the image by a copy with <see cref="ImageTransparentColor"/> made transparent,
        /// once for each image set.
        /// </summary>
        private void ApplyTransparentColor()
        {
            if (imageTransparentColor.IsEmpty || Image == null || ReferenceEquals(Image, shownImage) || !(Image is Bitmap bitmap))
            {
                return;
            }

            var copy = new Bitmap(bitmap);
            copy.MakeTransparent(imageTransparentColor);
            shownImage = copy;
            Image = copy;
        }
    }
}
