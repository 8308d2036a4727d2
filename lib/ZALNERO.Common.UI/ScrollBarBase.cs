using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The base of the suite's drawn scroll bars and sliders: a value between
    /// <see cref="Minimum"/> and <see cref="Maximum"/> shown as a thumb on a track, moved with the
    /// mouse (dragging the thumb, clicking the track, the wheel) or the keyboard.
    /// </summary>
    public abstract class ScrollBarBase : Control
    {
        private int minimum;
        private int maximum = 100;
        private int value;
        private int smallChange = 1;
        private int largeChange = 10;
        private int thumbSize;
        private bool dragging;
        private int dragOffset;

        protected ScrollBarBase()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Raised when the user moves the thumb, before <see cref="Value"/> is set to the event's
        /// <see cref="ScrollEventArgs.NewValue"/> (which a handler may change).
        /// </summary>
        public event ScrollEventHandler Scroll;

        /// <summary>
        /// Raised when <see cref="Value"/> changes.
        /// </summary>
        public event EventHandler ValueChanged;

        public int Minimum
        {
            get
            {
                return minimum;
            }

            set
            {
                minimum = value;
                if (maximum < minimum)
                {
                    maximum = minimum;
                }

                Value = this.value;
                Invalidate();
            }
        }

        public int Maximum
        {
            get
            {
                return maximum;
            }

            set
            {
                maximum = value;
                if (minimum > maximum)
                {
                    minimum = maximum;
                }

                Value = this.value;
                Invalidate();
            }
        }

        /// <summary>
        /// The value; one outside <see cref="Minimum"/> to <see cref="Maximum"/> is taken as the
        /// nearer end.
        /// </summary>
        public int Value
        {
            get
            {
                return value;
            }

            set
            {
                int clamped = Math.Max(minimum, Math.Min(maximum, value));
                if (clamped == this.value)
                {
                    return;
                }

                this.value = clamped;
                Invalidate();
                OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The step of the arrow keys and the mouse wheel.
        /// </summary>
        public int SmallChange
        {
            get { return smallChange; }
            set { smallChange = Math.Max(0, value); }
        }

        /// <summary>
        /// The step of a click on the track and of the page keys.
        /// </summary>
        public int LargeChange
        {
            get { return largeChange; }
            set { largeChange = Math.Max(0, value); Invalidate(); }
        }

        /// <summary>
        /// The length of the thumb in pixels; 0 lets the control choose.
        /// </summary>
        public int ThumbSize
        {
            get { return thumbSize; }
            set { thumbSize = Math.Max(0, value); Invalidate(); }
        }

        /// <summary>
        /// Whether the track runs from top to bottom.
        /// </summary>
        protected virtual bool Vertical => Height > Width;

        /// <summary>
        /// Whether <see cref="Maximum"/> lies at the top (or left) end of the track.
        /// </summary>
        protected virtual bool Inverted => false;

        /// <summary>
        /// The area the thumb moves in.
        /// </summary>
        protected virtual Rectangle TrackBounds => ClientRectangle;

        /// <summary>
        /// The thumb length when <see cref="ThumbSize"/> is 0: proportional to the part of the
        /// range that <see cref="LargeChange"/> covers, as on a scroll bar.
        /// </summary>
        protected virtual int DefaultThumbLength(int trackLength)
        {
            int range = maximum - minimum + largeChange;
            return range <= 0 ? trackLength : Math.Max(12, trackLength * largeChange / range);
        }

        /// <summary>
        /// Where the thumb is drawn now.
        /// </summary>
        protected Rectangle ThumbBounds
        {
            get
            {
                Rectangle track = TrackBounds;
                int trackLength = Vertical ? track.Height : track.Width;
                int length = Math.Min(trackLength, thumbSize > 0 ? thumbSize : DefaultThumbLength(trackLength));
                int range = maximum - minimum;
                int offset = range <= 0 ? 0 : (int)((long)(value - minimum) * (trackLength - length) / range);
                if (Inverted)
                {
                    offset = trackLength - length - offset;
                }

                return Vertical
                    ? new Rectangle(track.Left, track.Top + offset, track.Width, length)
                    : new Rectangle(track.Left + offset, track.Top, length, track.Height);
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        protected virtual void OnScroll(ScrollEventArgs e)
        {
            Scroll?.Invoke(this, e);
        }

        /// <summary>
        /// The value the user chose by moving to <paramref name="newValue"/>; a slider may snap it.
        /// </summary>
        protected virtual int AdjustUserValue(int newValue)
        {
            return newValue;
        }

        /// <summary>
        /// Moves the thumb as the user asked: raises <see cref="Scroll"/>, then sets the value the
        /// handlers left in the event.
        /// </summary>
        protected void ScrollTo(ScrollEventType type, int newValue)
        {
            int target = Math.Max(minimum, Math.Min(maximum, AdjustUserValue(newValue)));
            var args = new ScrollEventArgs(type, value, target, Vertical ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll);
            OnScroll(args);
            Value = args.NewValue;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !Enabled)
            {
                return;
            }

            if (TabStop)
            {
                Focus();
            }

            Rectangle thumb = ThumbBounds;
            if (thumb.Contains(e.Location))
            {
                dragging = true;
                dragOffset = Vertical ? e.Y - thumb.Top : e.X - thumb.Left;
                Capture = true;
                return;
            }

            bool before = Vertical ? e.Y < thumb.Top : e.X < thumb.Left;
            bool decrement = before != Inverted;
            int step = Math.Max(1, largeChange);
            ScrollTo(decrement ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement, decrement ? value - step : value + step);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                ScrollTo(ScrollEventType.ThumbTrack, ValueAt(Vertical ? e.Y - dragOffset : e.X - dragOffset));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragging)
            {
                dragging = false;
                Capture = false;
                ScrollTo(ScrollEventType.ThumbPosition, value);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!Enabled)
            {
                return;
            }

            bool decrement = (e.Delta > 0) == (Vertical && !Inverted);
            int step = Math.Max(1, smallChange);
            ScrollTo(decrement ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement, decrement ? value - step : value + step);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || !Enabled)
            {
                return;
            }

            int small = Math.Max(1, smallChange);
            int large = Math.Max(1, largeChange);
            bool upIncreases = Inverted;
            switch (e.KeyCode)
            {
                case Keys.Left:
                    ScrollTo(ScrollEventType.SmallDecrement, value - small);
                    break;
                case Keys.Right:
                    ScrollTo(ScrollEventType.SmallIncrement, value + small);
                    break;
                case Keys.Up:
                    ScrollTo(upIncreases ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement, upIncreases ? value + small : value - small);
                    break;
                case Keys.Down:
                    ScrollTo(upIncreases ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement, upIncreases ? value - small : value + small);
                    break;
                case Keys.PageUp:
                    ScrollTo(ScrollEventType.LargeDecrement, value - large);
                    break;
                case Keys.PageDown:
                    ScrollTo(ScrollEventType.LargeIncrement, value + large);
                    break;
                case Keys.Home:
                    ScrollTo(ScrollEventType.First, minimum);
                    break;
                case Keys.End:
                    ScrollTo(ScrollEventType.Last, maximum);
                    break;
                default:
                    return;
            }

            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>
        /// Draws the track and the thumb.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (var track = new SolidBrush(Color.FromArgb(60, ForeColor)))
            {
                g.FillRectangle(track, TrackBounds);
            }

            Shapes.DrawRectangle(g, ThumbBounds, Corners.All, 3, Enabled ? Colors.BackgroundColorDark : SystemColors.ControlDark);
        }

        /// <summary>
        /// The value whose thumb starts at <paramref name="position"/> pixels along the track.
        /// </summary>
        private int ValueAt(int position)
        {
            Rectangle track = TrackBounds;
            Rectangle thumb = ThumbBounds;
            int free = Vertical ? track.Height - thumb.Height : track.Width - thumb.Width;
            if (free <= 0)
            {
                return minimum;
            }

            int offset = position - (Vertical ? track.Top : track.Left);
            if (Inverted)
            {
                offset = free - offset;
            }

            return minimum + (int)Math.Round((double)offset * (maximum - minimum) / free);
        }
    }
}
