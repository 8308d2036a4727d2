/*
 * Lays out rows of three labels, a running number followed by a tube open and a tube close
 * pressure, stacks them from top to bottom and centres the columns across the control's width. It
 * also draws them as text onto a Graphics for printing. The control's height is the sum of the
 * rows added, and every resize re-centres the columns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

using ZALNERO.Common.UI;
using Label = ZALNERO.Common.UI.Label;
using Texts = ImpCommon.Properties.Resources;

namespace ZALNERO.IMP.ImpTestUIPrint
{
	public class PrintUIETFPerforatedLabels : UserControl
	{
		private Int32 labelLeft;
		private int labelCount;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Height starts at 0 and grows by one label height per added row.
		/// </summary>
		public PrintUIETFPerforatedLabels()
		{
			this.InitializeComponent();
			this.Height = 0;
			this.labelCount = 1;
			this.Resize += new System.EventHandler(centerLabels);
		}
		public void AddLabel(double tubeOpenPressure, double tubeClosePressure)
		{
			Label label = new Label();
			label.PaintType = Label.PaintTypes.StringFormat;
			label.ForeColor = Color.Black;
			label.Text = "#" + labelCount.ToString("0");
			label.Top = this.Height;
			label.Left = this.labelLeft;
			this.Controls.Add(label);

			label = new Label();
			label.PaintType = Label.PaintTypes.StringFormat;
			label.ForeColor = Color.Black;
			// NaN prints as "-"; other values are formatted with no decimals.
			label.Text = Double.IsNaN(tubeOpenPressure) ? "-" : tubeOpenPressure.ToString("0");
			label.Top = this.Height;
			label.Left = this.labelLeft + 40;
			this.Controls.Add(label);

			label = new Label();
			label.PaintType = Label.PaintTypes.StringFormat;
			label.ForeColor = Color.Black;
			label.Text = Double.IsNaN(tubeClosePressure) ? "-" : tubeClosePressure.ToString("0");
			label.Top = this.Height;
			label.Left = this.labelLeft + 80;

			this.Controls.Add(label);

			// The next number is read before Height changes. The resize that follows runs
			// centerLabels, which sets labelCount to 1, and the assignment after it restores the
			// sequence.
			int nextCount = this.labelCount + 1;
			this.Height += label.Height;
			this.labelCount = nextCount;
		}

		public void ClearLabels()
		{
			// Height is zeroed while the rows still exist, so the resize it raises re-centres
			// complete rows of three and resets numbering to #1 before they are removed.
			this.Height = 0;
			this.Controls.Clear();
		}

		public void DrawLabels(Graphics content, Rectangle bounds)
		{
			// Every child must be a Label, or the foreach cast throws. A label at (90, 0) in a
			// control at (10, 20), drawn with bounds at (100, 200), lands at (200, 220).
			foreach (Label label in this.Controls)
			{
				Point p = label.Location;
				p.Offset(this.Location);
				p.Offset(bounds.Location);
				Shapes.DrawText(content,
					new Rectangle(p, label.Size),
					label.Text,
					label.Font,
					label.TextAlign,
					label.ForeColor,
					HotkeyPrefix.Show,
					true);
			}
		}

		private void centerLabels(Object sender, EventArgs e)
		{
			// A width of 300 gives labelLeft 90 and columns at 90, 130 and 170. The loop assumes
			// Controls holds whole rows of three in add order. Every resize outside AddLabel restarts
			// numbering at #1.
			this.labelLeft = (this.Width - 120) /2;
			for (int i = 0; i < this.Controls.Count; i += 3)
			{
				this.Controls[i].Left = this.labelLeft;
				this.Controls[i+1].Left = this.labelLeft + 40;
				this.Controls[i+2].Left = this.labelLeft + 80;
			}
			this.labelCount = 1;
		}

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIETFPerforatedLabels));
			this.SuspendLayout();
			// 
			// PrintUIETFPerforatedLabels
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "PrintUIETFPerforatedLabels";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
