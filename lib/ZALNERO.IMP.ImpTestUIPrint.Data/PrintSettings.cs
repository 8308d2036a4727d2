using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.IMP.ImpTestUIPrint.Data
{
    /// <summary>
    /// The settings of one impedance print element as the print template stores them (XML
    /// serialized): turn, border, font and text layout, the ear and the test (1-based index)
    /// printed, the tympanogram components and zoom, the 3D view angle and the reflex layout.
    /// </summary>
    public class PrintSettings
    {
        /// <summary>The turn of the element in degrees: 0, 90, 180 or 270.</summary>
        public int Rotation { get; set; }

        public EarSide EarSide { get; set; } = EarSide.Right;

        /// <summary>The test printed, counted from 1.</summary>
        public int Index { get; set; } = 1;

        public bool Border { get; set; }

        /// <summary>The font as its converter writes it; null for the element's own font.</summary>
        public string Font { get; set; }

        public bool FitToSize { get; set; }

        /// <summary>The text alignment: the number of a WinForms HorizontalAlignment.</summary>
        public int HorizontalAlignment { get; set; }

        public bool Wrap { get; set; }

        /// <summary>Whether the admittance (Y) curve is drawn.</summary>
        public bool ShowY { get; set; } = true;

        /// <summary>Whether the conductance (G) curve is drawn.</summary>
        public bool ShowG { get; set; }

        /// <summary>Whether the susceptance (B) curve is drawn.</summary>
        public bool ShowB { get; set; }

        public ZoomFactor ZoomFactor { get; set; } = ZoomFactor.Undefined;

        public ViewAngle ViewAngle { get; set; } = ViewAngle.Screen;

        public ReflexPrintType ReflexPrintType { get; set; } = ReflexPrintType.Matrix;
    }
}
