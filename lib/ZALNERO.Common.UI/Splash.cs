using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// A small borderless window with a message, shown while the program is busy (loading,
    /// saving). One splash is shown at a time; <see cref="CloseSplash"/> takes it away.
    /// </summary>
    public static class Splash
    {
        private static readonly object Sync = new object();
        private static SplashForm form;
        private static Point? position;

        /// <summary>
        /// True while a splash is shown.
        /// </summary>
        public static bool Active
        {
            get
            {
                lock (Sync)
                {
                    return form != null;
                }
            }
        }

        /// <summary>
        /// The screen point the splash is centred on; until it is set the splash is centred on the
        /// screen. Moves a splash that is shown.
        /// </summary>
        public static Point Position
        {
            get
            {
                return position ?? CentreOfScreen();
            }

            set
            {
                position = value;
                SplashForm shown;
                lock (Sync)
                {
                    shown = form;
                }

                if (shown != null)
                {
                    RunOn(shown, () => shown.Location = TopLeftFor(shown.Size));
                }
            }
        }

        /// <summary>
        /// Shows <paramref name="text"/> in a small splash.
        /// </summary>
        public static void ShowSplash(string text)
        {
            ShowSplash(text, null, SplashSize.Small);
        }

        /// <summary>
        /// Shows <paramref name="text"/>, with <paramref name="image"/> beside it when one is given,
        /// in a splash of the given size. A splash already shown gets the new text instead.
        /// </summary>
        public static void ShowSplash(string text, Image image, SplashSize size)
        {
            SplashForm shown;
            lock (Sync)
            {
                shown = form;
            }

            if (shown != null)
            {
                RunOn(shown, () => shown.SetContent(text, image));
                return;
            }

            var created = new SplashForm(size);
            created.SetContent(text, image);
            created.Location = TopLeftFor(created.Size);
            lock (Sync)
            {
                form = created;
            }

            created.Show();
            created.Refresh();
        }

        /// <summary>
        /// Closes the splash, if one is shown.
        /// </summary>
        public static void CloseSplash()
        {
            SplashForm shown;
            lock (Sync)
            {
                shown = form;
                form = null;
            }

            if (shown != null)
            {
                RunOn(shown, () =>
                {
                    shown.Close();
                    shown.Dispose();
                });
            }
        }

        private static void RunOn(Control control, Action action)
        {
            if (control.IsDisposed)
            {
                return;
            }

            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }

        private static Point CentreOfScreen()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            return new Point(area.Left + area.Width / 2, area.Top + area.Height / 2);
        }

        private static Point TopLeftFor(Size size)
        {
            Point centre = Position;
            return new Point(centre.X - size.Width / 2, centre.Y - size.Height / 2);
        }

        /// <summary>
        /// The splash window.
        /// </summary>
        private sealed class SplashForm : Form
        {
            private string message = string.Empty;
            private Image picture;

            public SplashForm(SplashSize size)
            {
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.Manual;
                ShowInTaskbar = false;
                TopMost = true;
                ControlBox = false;
                Size = size == SplashSize.Large ? new Size(420, 120) : new Size(300, 80);
                Font = size == SplashSize.Large ? Fonts.Header3 : Fonts.Header5;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }

            public void SetContent(string text, Image image)
            {
                message = text ?? string.Empty;
                picture = image;
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                GradientPainter.Paint(e.Graphics, ClientRectangle, GradientPainter.LightColor, GradientPainter.DarkColor);
                using (var pen = new Pen(Colors.BackgroundColorDark))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }

                Rectangle textArea = Rectangle.Inflate(ClientRectangle, -12, -8);
                if (picture != null)
                {
                    var imageArea = new Rectangle(textArea.Left, textArea.Top, textArea.Height, textArea.Height);
                    Shapes.DrawImage(e.Graphics, imageArea, picture, ContentAlignment.MiddleCenter);
                    textArea = Rectangle.FromLTRB(imageArea.Right + 8, textArea.Top, textArea.Right, textArea.Bottom);
                }

                Shapes.DrawText(e.Graphics, textArea, message, Font, ContentAlignment.MiddleCenter, Colors.BackgroundColorDark, System.Drawing.Text.HotkeyPrefix.None, true);
            }
        }
    }
}
