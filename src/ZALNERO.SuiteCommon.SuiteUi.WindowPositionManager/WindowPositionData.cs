/*
 * Shape that XmlSerializer writes and reads for one saved window: bounds, window state, a point
 * for the maximized case, and the working area of each screen.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.SuiteCommon.SuiteUi.WindowPositionManager
{
  public class WindowPositionData
  {
    public Point Location { get; set; } = new Point();
    public Size Size { get; set; } = new Size();
    public FormWindowState WindowState { get; set; } = new FormWindowState();
    public Point MaximisedPoint { get; set; } = new Point();

    public List<Rectangle> WorkingArea { get; set; } = new List<Rectangle>();
  }
}
