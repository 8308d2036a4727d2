using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI.Logic;
using ZALNERO.Common.UI;

namespace ZALNERO.IMP.ImpTestUIPrint
{
	/// <summary>
	/// Print element showing the examiner's name.
	/// </summary>
	public class PrintUIExaminer : PrintElementBase, IPrintable
	{
		/// <summary>
		/// These names must match the PageElementType names registered in the constructor, because
		/// the PrintType setter switches on them.
		/// </summary>
		private const string printElementNameConst = "IMPExaminer";
		private const string rotateTextConst = "Rotate";
		private const string formatTextConst = "FormatText";
		private System.ComponentModel.Container components = null;

		public string PrintSettings
		{
			get
			{
				return base.PrintSettings;
			}
			set
			{
				base.PrintSettings = value;
				// The base stores the new settings before GetData runs.
				GetData();
			}
		}

		public PageElementType PrintType
		{
			get
			{
				return base.PrintType;
			}
			// The assigned type acts as a command and is never stored, so the getter keeps
			// returning the base value. A null value does nothing.
			set
			{
				if (value != null)
				{
					switch(value.Name)
					{
						case rotateTextConst:
							// Each Rotate step adds 90 degrees, giving the cycle 0, 90, 180, 270
							// and back to 0.
							ElementSettings.Rotation += 90;

							if (ElementSettings.Rotation >= 360)
								ElementSettings.Rotation = 0;

							SetData();
							break;

						case formatTextConst:
							DisplayFormatDialog();
							break;

						default:
							break;
					}
				}
			}
		}

		public void Print(Graphics content, IControl controlRef, PrintMode printMode)
		{
			// Only PrintMode.Design draws as a preview. Every other mode is treated as a real
			// print.
			this.Print(content, controlRef, (printMode == PrintMode.Design));
		}
		/// <summary>
		/// Prints the current control to the specified Graphics out.
		/// </summary>
		/// <param name="content">Graphics to draw to.</param>
		/// <param name="control">Bounds for this drawing.</param>
		/// <param name="designMode">Is it a preview or print</param>
		public void Print(Graphics content, IControl control, bool designMode)
		{
			// set graphic settings
			content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

			// set the up string format for the control
			StringFormat format = new StringFormat(StringFormat.GenericTypographic);
			format.Trimming = StringTrimming.None;
			// GenericTypographic drops the extra layout padding. This flag also counts trailing
			// spaces when measuring.
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

			if (!ElementSettings.Wrap)
			{
				format.FormatFlags |= StringFormatFlags.NoWrap;
			}

			format.FormatFlags |= StringFormatFlags.FitBlackBox;
			format.FormatFlags |= StringFormatFlags.LineLimit;

			// The alignment is stored as the int value of the WinForms HorizontalAlignment. Any
			// value other than Center or Right falls back to Near.
			if (ElementSettings.HorizontalAlignment == (int)System.Windows.Forms.HorizontalAlignment.Center)
				format.Alignment = StringAlignment.Center;
			else if (ElementSettings.HorizontalAlignment == (int)System.Windows.Forms.HorizontalAlignment.Right)
				format.Alignment = StringAlignment.Far;
			else
				format.Alignment = StringAlignment.Near;

			format.LineAlignment = StringAlignment.Center;

			// draw
			Rectangle rect = Rectangle.Truncate(control.PrintBounds);

			// use a rotation
			Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

			//the font
			Font font = (ElementSettings.Font != null) ? Serializer.ToFont(ElementSettings.Font) : this.Font;

			//The text
			string labelText = GetText();

			// draw the string
			content.DrawString(labelText, font, Brushes.Black, rect, format);

			// draw rectangle
			if (ElementSettings.Border)
			{
				// The border is drawn after the text, using the same rotated rectangle.
				DrawBorder(content, rect);
			}
		}
		#region Constructor
		///<summary> Examiner Constructor </summary>
		public PrintUIExaminer(string examiner)
		{
			Text = examiner;
			PrintName = printElementNameConst;
			ElementSettings.FitToSize = true;
			this.SetData();

			//setting supported print types
			PrintDisplayName = ImpCommon.Properties.Resources.textExaminer;
			SetPrintTypes = new PageElementTypeCollection(new ZALNERO.Common.PrintWizard.PageElementType[]
				{
					new PageElementType(rotateTextConst, ImpCommon.Properties.Resources.Rotate, false), 
					new PageElementType(formatTextConst, ImpCommon.Properties.Resources.FormatText, false)
				});
			// Assigning base.PrintType directly bypasses this class's setter, which would
			// otherwise apply a Rotate step.
			base.PrintType = this.GetPrintTypes[0];
		}
		#endregion

		/// <summary>
		/// Gets the text to print.
		/// </summary>
		/// <returns>The examiner text indented by two spaces.</returns>
		private string GetText()
		{
			// A null or empty Text still yields the two leading spaces.
			return "  " + this.Text;
		}

		#region IDisposable implementation

		/// <summary>
		/// Disposes the control and its children.
		/// </summary>
		/// <param name="disposing">True if unmanaged references should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIExaminer));
			this.SuspendLayout();
			// 
			// PrintUIExaminer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "PrintUIExaminer";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
