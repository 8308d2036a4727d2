namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic
{
    /// <summary>
    /// How a date is written; UI.DateSetup.GetFormat gives each one's format string.
    /// </summary>
    public enum DateTimeFormat
    {
        /// <summary>Short date.</summary>
        Format1,

        /// <summary>Long date.</summary>
        Format2,

        /// <summary>Short date and short time.</summary>
        Format3,

        /// <summary>Short date and long time.</summary>
        Format4,

        /// <summary>Long date and short time.</summary>
        Format5,

        /// <summary>Long date and long time.</summary>
        Format6,
    }
}
