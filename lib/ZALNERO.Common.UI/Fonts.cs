using System.Drawing;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// The fonts the suite's screens and printouts share.
    /// </summary>
    public static class Fonts
    {
        private const string FamilyName = "Microsoft Sans Serif";

        /// <summary>Body text.</summary>
        public static readonly Font Normal = new Font(FamilyName, 8.25f, FontStyle.Regular);

        /// <summary>Second-level heading.</summary>
        public static readonly Font Header2 = new Font(FamilyName, 14f, FontStyle.Bold);

        /// <summary>Third-level heading.</summary>
        public static readonly Font Header3 = new Font(FamilyName, 12f, FontStyle.Bold);

        /// <summary>Fifth-level heading: body size, bold.</summary>
        public static readonly Font Header5 = new Font(FamilyName, 8.25f, FontStyle.Bold);
    }
}
