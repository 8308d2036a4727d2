using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A frame that shows one of its controls at a time (<see cref="ControlDisplayed"/>). Between
    /// <see cref="InitTransition"/> and <see cref="CommitTransition"/> the view can be changed;
    /// the commit then fades the old view out over <see cref="TransitionSpeed"/> milliseconds.
    /// </summary>
    public class ContentFrame : System.Windows.Forms.Panel
    {
        private const int FrameInterval = 25;

        private Control controlDisplayed;
        private Bitmap oldView;
        private FadeOverlay overlay;

        public ContentFrame()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The control shown in the frame, filling it; the frame's other controls are hidden. A
        /// control not yet in the frame is added to it.
        /// </summary>
        public Control ControlDisplayed
        {
            get
            {
                return controlDisplayed;
            }

            set
            {
                controlDisplayed = value;
                if (value == null)
                {
                    return;
                }

                if (!Controls.Contains(value))
                {
                    value.Dock = DockStyle.Fill;
                    Controls.Add(value);
                }

                foreach (Control control in Controls)
                {
                    if (control != overlay)
                    {
                        control.Visible = ReferenceEquals(control, value);
                    }
                }

                value.BringToFront();
                overlay?.BringToFront();
            }
        }

        /// <summary>
        /// How the old view fades out.
        /// </summary>
        public TransitionType TransitionType { get; set; }

        /// <summary>
        /// How long the fade of <see cref="CommitTransition"/> takes, in milliseconds; 0 changes
        /// the view at once.
        /// </summary>
        public int TransitionSpeed { get; set; }

        /// <summary>
        /// Takes a picture of what the frame shows now, to fade out at the next
        /// <see cref="CommitTransition"/>.
        /// </summary>
        public void InitTransition()
        {
            EndFade();
            oldView?.Dispose();
            oldView = null;
            if (TransitionSpeed <= 0 || Width <= 0 || Height <= 0 || !Visible || controlDisplayed == null)
            {
                return;
            }

            oldView = new Bitmap(Width, Height);
            DrawToBitmap(oldView, new Rectangle(0, 0, Width, Height));
        }

        /// <summary>
        /// Shows the view chosen since <see cref="InitTransition"/>, fading the old one out.
        /// </summary>
        public void CommitTransition()
        {
            if (oldView == null)
            {
                return;
            }

            PerformLayout();
            var newView = new Bitmap(Width, Height);
            DrawToBitmap(newView, new Rectangle(0, 0, Width, Height));
            overlay = new FadeOverlay(oldView, newView, TransitionSpeed, TransitionType) { Bounds = ClientRectangle };
            oldView = null;
            overlay.Finished += (sender, e) => EndFade();
            Controls.Add(overlay);
            overlay.BringToFront();
            overlay.Start();
        }

        private void EndFade()
        {
            if (overlay == null)
            {
                return;
            }

            FadeOverlay finished = overlay;
            overlay = null;
            Controls.Remove(finished);
            finished.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                EndFade();
                oldView?.Dispose();
                oldView = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lies over the frame while the fade runs and draws the new view with the old one over
        /// it, ever more transparent.
        /// </summary>
        private sealed class FadeOverlay : Control
        {
            private readonly Bitmap picture;
            private readonly Bitmap background;
            private readonly int duration;
            private readonly TransitionType transitionType;
            private readonly Timer timer = new Timer { Interval = FrameInterval };
            private DateTime started;
            private float opacity = 1f;

            public FadeOverlay(Bitmap picture, Bitmap background, int duration, TransitionType transitionType)
            {
                this.picture = picture;
                this.background = background;
                this.duration = duration;
                this.transitionType = transitionType;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
                timer.Tick += OnTick;
            }

            public event EventHandler Finished;

            public void Start()
            {
                started = DateTime.Now;
                timer.Start();
            }

            private void OnTick(object sender, EventArgs e)
            {
                double progress = Math.Min(1.0, (DateTime.Now - started).TotalMilliseconds / duration);
                opacity = 1f - (float)Ease(transitionType, progress);
                Invalidate();
                if (progress >= 1.0)
                {
                    timer.Stop();
                    Finished?.Invoke(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// How far the fade has come (0 to 1) after <paramref name="progress"/> of its time.
            /// </summary>
            private static double Ease(TransitionType type, double progress)
            {
                // EaseInEaseOut: slow at both ends, fastest in the middle.
                return (1 - Math.Cos(progress * Math.PI)) / 2;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.DrawImageUnscaled(background, 0, 0);
                var matrix = new ColorMatrix { Matrix33 = opacity };
                using (var attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(matrix);
                    e.Graphics.DrawImage(picture, new Rectangle(0, 0, picture.Width, picture.Height), 0, 0, picture.Width, picture.Height, GraphicsUnit.Pixel, attributes);
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    timer.Dispose();
                    picture.Dispose();
                    background.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }
}
