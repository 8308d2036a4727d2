using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SELDAVEX.Common.CommonDbTools.HL7Settings;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard.Properties;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.Data
{
    /// <summary>
    /// Whether printouts go to a PDF file instead of the printer, where, and how the file's
    /// name is made of the client's and session's fields.
    /// </summary>
    public class PrintToFileSettings : IPrintToFileSettings
    {
        /// <summary>The longest a file name part may be.</summary>
        private const int DefaultComponentMaxLength = 30;

        public bool Enabled { get; set; }

        public bool OpenAfterCreation { get; set; }

        public string Path { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public string FileNameDelimiter { get; set; } = "#";

        public List<Tuple<HL7FieldSelections, int>> FileNameConfig { get; set; } = DefaultFileNameConfig;

        public int FileComponentMaxLength
        {
            get { return DefaultComponentMaxLength; }
        }

        /// <summary>
        /// The file name parts a new setting starts with: every field, in its order, each at the
        /// longest length.
        /// </summary>
        public static List<Tuple<HL7FieldSelections, int>> DefaultFileNameConfig
        {
            get
            {
                return Enum.GetValues(typeof(HL7FieldSelections)).Cast<HL7FieldSelections>()
                    .Select(selection => Tuple.Create(selection, DefaultComponentMaxLength)).ToList();
            }
        }

        public IPrintToFileSettings Clone()
        {
            var clone = (PrintToFileSettings)MemberwiseClone();
            clone.FileNameConfig = FileNameConfig?.ToList();
            return clone;
        }

        /// <summary>
        /// The print button's picture: a PDF file when printouts go to a file, else a printer.
        /// </summary>
        public Image GetIcon()
        {
            return Enabled ? Resources.PrintToPdf : Resources.PrintToPrinter;
        }

        /// <summary>
        /// The file name (without extension) for a printout: the value of each field, read from
        /// the client, else the session, else the examiner property of the field's name, joined
        /// with <paramref name="delimiter"/>. Without any value it is the product's name and the
        /// session's (else the present) time.
        /// </summary>
        public static string GetPrintFileName(IEnumerable<HL7FieldSelections> fields, string delimiter, IPatient patient, ISession session, IExaminer examiner, string productName)
        {
            var parts = new List<string>();
            foreach (HL7FieldSelections field in fields ?? Enumerable.Empty<HL7FieldSelections>())
            {
                string value = ReadField(patient, field) ?? ReadField(session, field) ?? ReadField(examiner, field);
                if (!string.IsNullOrEmpty(value))
                {
                    parts.Add(value);
                }
            }

            string name = RemoveInvalidFileNameChars(string.Join(delimiter ?? string.Empty, parts));
            if (name.Length == 0)
            {
                DateTime time = session?.CreateDate ?? DateTime.Now;
                name = RemoveInvalidFileNameChars((productName ?? string.Empty) + " " + time.ToString("yyyy-MM-dd HH-mm-ss")).Trim();
            }

            return name;
        }

        public override bool Equals(object obj)
        {
            var other = obj as PrintToFileSettings;
            return other != null
                && Enabled == other.Enabled
                && OpenAfterCreation == other.OpenAfterCreation
                && Path == other.Path
                && FileNameDelimiter == other.FileNameDelimiter
                && (FileNameConfig ?? new List<Tuple<HL7FieldSelections, int>>()).SequenceEqual(other.FileNameConfig ?? new List<Tuple<HL7FieldSelections, int>>());
        }

        public override int GetHashCode()
        {
            return (Path ?? string.Empty).GetHashCode() ^ Enabled.GetHashCode();
        }

        /// <summary>
        /// The value of <paramref name="source"/>'s property named like <paramref name="field"/>;
        /// null where it has none. Dates are written year first.
        /// </summary>
        private static string ReadField(object source, HL7FieldSelections field)
        {
            object value = source?.GetType().GetProperty(field.ToString())?.GetValue(source, null);
            if (value is DateTime date)
            {
                return date.ToString("yyyy-MM-dd");
            }

            return value?.ToString();
        }

        private static string RemoveInvalidFileNameChars(string name)
        {
            return System.IO.Path.GetInvalidFileNameChars().Aggregate(name, (current, c) => current.Replace(c.ToString(), string.Empty));
        }
    }
}
