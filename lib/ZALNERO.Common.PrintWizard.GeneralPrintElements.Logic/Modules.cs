using System;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic
{
    /// <summary>
    /// The modules whose sessions a general print element shows, as a bit mask (the element
    /// settings store it as a number; 2047 selects all).
    /// </summary>
    [Flags]
    public enum Modules
    {
        None = 0,
        AUD = 1,
        IMP = 2,
        TEOAE = 4,
        DPOAE = 8,
        HIT = 16,
        REM = 32,
        ABRIS = 64,
        VO = 128,
        ABR = 256,
        ASSR = 512,
        Other = 1024,
    }
}
