using System;
using System.Collections.Generic;
using System.Drawing;
using SELDAVEX.Common.CommonDbTools.HL7Settings;

namespace ZALNERO.Common.GeneralSuiteAndModuleInterface
{
    /// <summary>
    /// Whether and where printouts are also written to files, and how the file names are built
    /// from the client's fields.
    /// </summary>
    public interface IPrintToFileSettings
    {
        bool Enabled { get; set; }

        bool OpenAfterCreation { get; set; }

        string Path { get; set; }

        string FileNameDelimiter { get; set; }

        /// <summary>The fields a file name is made of, each with its maximum length.</summary>
        List<Tuple<HL7FieldSelections, int>> FileNameConfig { get; set; }

        /// <summary>The maximum length a new file name field gets.</summary>
        int FileComponentMaxLength { get; }

        IPrintToFileSettings Clone();

        /// <summary>The print button's picture for these settings.</summary>
        Image GetIcon();
    }
}
