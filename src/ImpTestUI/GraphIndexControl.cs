/*
 * Draws one horizontal line across the middle of the control, red when the ear side is Right and
 * blue otherwise, with a dash pattern picked by Index. OnPaint hands its Graphics to DrawLabels
 * before the base painting runs. Setting Eearside repaints at once through Refresh, while setting
 * Index does not trigger a repaint.
 */
namespace ImpTestUI
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;
  using System.Drawing.Drawing2D;
  using ZALNERO.Common.GeneralSuiteAndModuleInterface;

  public class GraphIndexControl : Control
  {
    private IContainer components = null;

    public EarSide Eearside
    {
      // The getter is private, so outside code can only set the side; DrawLabels reads it.
      private get { return this.earside;  }
      set
      {
        this.earside = value;
        Refresh();
      }
    }

    private EarSide earside;

    public int Index { get; set; }

    public GraphIndexControl()
    {
      this.InitializeComponent();
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
      this.DrawLabels(pe.Graphics);
      base.OnPaint(pe);
    }

    public void DrawLabels(Graphics content)
    {
      Pen pen;
      // Any value other than Right, Undefined included, gets the blue pen.
      if (Eearside == EarSide.Right)
      {
        pen = new Pen(Color.Red, 1);
      }
      else
      {
        pen = new Pen(Color.Blue, 1);
      }
      // This width of 2 replaces the width of 1 given to either constructor.
      pen.Width = 2;

      // Index 1 gives long dashes and index 2 gives dots, with dash lengths counted in pen widths;
      // any other value, 0 included, draws solid.
      switch (this.Index)
      {
        case 1:
          pen.DashStyle = DashStyle.Custom;
          pen.DashPattern = new Single[] { 4.0f, 1.0f };
          break;

        case 2:
          pen.DashStyle = DashStyle.Custom;
          pen.DashPattern = new Single[] { 1.0f, 1.0f };
          break;

        default:
          pen.DashStyle = DashStyle.Solid;
          break;
      }

      // Draw the line.
      Point position = new Point(0, 0);
      // The line is inset 2 pixels at each end and sits at Height / 2 with integer division, so a
      // height of 15 draws at y = 7.
      content.DrawLine(pen, position.X + 2, position.Y + this.Height / 2, position.X + this.Width - 2, position.Y + this.Height / 2);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
  }
}
