/*
 * Prints a session element, and also works as a design-time placeholder control holding
 * per-element print options such as border, font, ear side, index and zoom. The options live
 * twice: as the PrintSettings object in elementSettings and as an XML string in printSettings.
 * SetData writes the object into the string. Assigning a different string to the public
 * PrintSettings property runs GetData, which rebuilds the object from that string and applies its
 * font. Each Display* dialog edits the object and then calls SetData, so the string always follows
 * the last accepted change. Print fills the element's bounds with a colour and centres its display
 * name in it.
 */
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI.Logic;
using ZALNERO.IMP.ImpTestUIPrint.Data;
using ZALNERO.IMP.ImpTestUIPrint.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.IMP.ImpTestUIPrint
{
	public class PrintElementBase : UserControl, IPrintable
	{
		#region properties

    protected PageElementTypeCollection SetPrintTypes
		{
			set { this.printTypes = value; }
		}

    protected PrintSettings ElementSettings
		{
			get { return this.elementSettings; }
		}

    public string PrintSettings
    {
      // Returns the XML text last written by SetData or assigned by a caller.
      get { return this.printSettings; }
      set
      {
        // Assigning the same string again does nothing, so it does not deserialize again or reset
        // the Font.
        if (value != this.printSettings)
        {
          this.printSettings = value;
          this.GetData();
        }
      }
    }

    public PageElementTypeCollection GetPrintTypes
		{
			get { return this.printTypes; }
		}

    public virtual PageElementType PrintType
		{
			get { return this.printType; }
			set { this.printType = value; }
		}

    public string PrintName
		{
			get { return this.printName; }
			protected set { this.printName = value; }
		}

    public string PrintDisplayName
		{
			get { return this.printText; }
			protected set { this.printText = value; }
		}

    public Bitmap PrintDisplayImage
		{
			get { return this.printDisplayImage; }
		}

		#endregion

		#region events

		public void Print(Graphics content, IControl control, PrintMode printMode)
		{
			// The TermDoc print mode is passed on as designMode = true; every other mode passes
			// false.
			Print(content, control, printMode == PrintMode.TermDoc);
		}

		#endregion

		#region methods

		protected void Print(Graphics content, IControl control, bool designMode)
		{
			// PrintBounds is truncated to whole pixels, for example 10.7 becomes 10, and both the
			// fill and the text use the same rectangle.
			this.PaintBackground(content, Rectangle.Truncate(control.PrintBounds));

			this.DrawText(content, this.PrintDisplayName, Rectangle.Truncate(control.PrintBounds));
		}

    protected delegate void PrintDelegate(Graphics content, IControl controlRef, bool designMode);

		#endregion

		#region construction and destruction

    protected PrintElementBase()
		{
			// UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together give
			// double-buffered, owner-drawn painting. Turning ResizeRedraw off means a resize does
			// not by itself force a full repaint.
			SetStyle(ControlStyles.ResizeRedraw, false);
			SetStyle(ControlStyles.ContainerControl, false);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Name = "PageElement";
			this.BackColor = Color.LightGray;
			this.Size = new Size(50, 50);
			this.Font = ZALNERO.Common.UI.Fonts.Normal;
      this.elementSettings = new PrintSettings
      {
        Rotation = 0,
        EarSide = ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Right,
        Index = 1,
        Border = true
      };
			this.SetData();

			this.printTypes = new PageElementTypeCollection(new PageElementType[] { new PageElementType("default", "default", true) });
			this.printType = this.printTypes[0];
			this.printName = this.Name;
			this.printText = string.Empty;
			this.printDisplayImage = null;

		}

    protected static void DrawBorder(Graphics g, Rectangle bounds)
    {
      Rectangle bds = bounds;
      // Shrinks the rectangle by one pixel on every side so the one-pixel stroke stays inside it.
      // For example, 0,0,50,50 becomes 1,1,48,48, and the right edge is drawn at x = 49.
      bds.Inflate(-1, -1);
      g.DrawRectangle(Pens.Black, bds);
    }

    protected void GetData()
		{
			// Returns early while elementSettings is still unset. InitializeComponent creates it,
			// so after construction this only stops a later null from being deserialized over.
			if (this.elementSettings == null)
			{
				return;
			}
			this.elementSettings = (PrintSettings)Serializer.XmlDeserialize(this.printSettings, typeof(PrintSettings));
			if (this.elementSettings.Font != null)
			{
				// The font is stored as its converter string form and turned back into a Font
				// here.
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));
				this.Font = (Font)converter.ConvertFromString(this.elementSettings.Font);
			}
		}

    protected void SetData()
		{
			// Writes the backing field directly instead of the PrintSettings property, so GetData
			// does not run again and undo this serialization.
			this.printSettings = Serializer.XmlSerialize(this.elementSettings);
		}

    protected void DisplayFormatDialog()
		{
			Format format = new Format();
			format.Text = ImpCommon.Properties.Resources.FormatText;
			format.Border = this.elementSettings.Border;
			// When no font has been saved yet, the dialog starts from the shared normal UI font.
			format.TextFont = (this.ElementSettings.Font != null) ? Serializer.ToFont(this.elementSettings.Font) : ZALNERO.Common.UI.Fonts.Normal;
			if (format.ShowDialog(this) == DialogResult.OK)
			{
				// The settings object is updated first so that SetData, run last, serializes the
				// accepted choices.
				this.elementSettings.Font = Serializer.ToString(format.TextFont);
				this.elementSettings.Border = format.Border;
				this.Font = format.TextFont;
				Serializer.ToFont(this.elementSettings.Font);
				this.SetData();
			}
		}

    /// <summary>
    /// Show the dialog to select which ear side to be printed (Left or Right ear chart).
    /// </summary>
    /// <param name="showBothEarSideChoice">
    /// true to show Both option (used for the UI report); false otherwise (used for report session).
    /// </param>
    protected void DisplayEarSideSelector(bool showBothEarSideChoice = false)
		{
			EarSideSelector earSelector = new EarSideSelector(showBothEarSideChoice);
			earSelector.EarSide = this.elementSettings.EarSide;
			if (earSelector.ShowDialog(this) == DialogResult.OK)
			{
				this.elementSettings.EarSide = earSelector.EarSide;
				this.SetData();
			}
		}

    protected void DisplayIndexSelector()
		{
			IndexSelector indexSelector = new IndexSelector();
			indexSelector.Index = this.elementSettings.Index;
			if (indexSelector.ShowDialog(this) == DialogResult.OK)
			{
				this.elementSettings.Index = indexSelector.Index;
				this.SetData();
			}
		}

    protected void DisplaySetZoomFactor()
		{
			ZoomSelector zoomSelector = new ZoomSelector();
			zoomSelector.ZoomFactor = this.elementSettings.ZoomFactor;
			if (zoomSelector.ShowDialog(this) == DialogResult.OK)
			{
				this.elementSettings.ZoomFactor = zoomSelector.ZoomFactor;
				this.SetData();
			}
		}

    private void PaintBackground(Graphics g, Rectangle area)
		{
			// The background colour is looked up by the name of the current print type.
			g.FillRectangle(new SolidBrush(Color.FromName(this.PrintType.Name)), area);
		}

    private void DrawText(Graphics g, string text, Rectangle area)
		{
			StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
			sf.Trimming = StringTrimming.EllipsisCharacter;
			sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			// The XOR flips LineLimit relative to the GenericTypographic flags; it does not set a
			// fixed value.
			sf.FormatFlags ^= StringFormatFlags.LineLimit;
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

      // Nothing is drawn when the control itself has no client area, even if the print area is
      // non-empty.
      if (this.ClientRectangle.IsEmpty)
      {
        return;
      }

      g.DrawString(text, new Font("Tahoma", 12, GraphicsUnit.Pixel), Brushes.Black, area, sf);
		}

		#endregion

		private PageElementTypeCollection printTypes;
		private PageElementType printType;
		private Bitmap printDisplayImage;
		private string printName;
		private string printText;
		private string printSettings;
		private PrintSettings elementSettings;
	}
}
