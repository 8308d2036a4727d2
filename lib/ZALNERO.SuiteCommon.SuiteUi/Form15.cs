/*
 * Builds the form-15 dialog from two name lists. Each entry in TextFields gets a captioned text
 * box and each entry in CheckFields a check box, keyed by the name of the Form15PDFCreater
 * property it fills. Three drop-downs offer, newest first, the tone, speech and impedance sessions
 * that Form15SessionProvider collects from the modules. A given patient prefills name, address,
 * ZIP, insurance number and birth date, and the date field defaults to today. Save asks for a file
 * starting in the settings folder. SavePdf then copies every field into a Form15PDFCreater by
 * reflection and prints its two A4 pages into that file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Pdf;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.PdfForms;
using ZALNERO.SuiteCommon.SuiteResources.Properties;
using SuiteUiResources = ZALNERO.SuiteCommon.SuiteUi.Properties.Resources;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Fills in form 15 (the prescription of a hearing aid) for the client: the insurance and
    /// findings entered here, one tone audiogram, speech audiogram and impedance session chosen
    /// from the modules' sessions, saved as a two-page PDF by <see cref="Form15PDFCreater"/>.
    /// </summary>
    public class Form15 : Form, IPdfFormDialog
    {
        /// <summary>
        /// Each name must be a public string property of Form15PDFCreater, since SavePdf assigns
        /// text to it by reflection; nameof ties the names to existing members at compile time.
        /// </summary>
        private static readonly string[] TextFields =
        {
            nameof(Form15PDFCreater.Krankenkasse), nameof(Form15PDFCreater.NameLine1), nameof(Form15PDFCreater.NameLine2),
            nameof(Form15PDFCreater.NameLine3), nameof(Form15PDFCreater.Kassen_Nr), nameof(Form15PDFCreater.Versicherten_Nr),
            nameof(Form15PDFCreater.Status), nameof(Form15PDFCreater.Betriebsstatten_Nr), nameof(Form15PDFCreater.Arzt_Nr),
            nameof(Form15PDFCreater.Datum), nameof(Form15PDFCreater.Ik_Leistungserbringers), nameof(Form15PDFCreater.Rechnungsnummer),
            nameof(Form15PDFCreater.Belegnummer), nameof(Form15PDFCreater.BlaBlaAnforderungen), nameof(Form15PDFCreater.TinnitusRechtsDB),
            nameof(Form15PDFCreater.TinnitusRechtsKhz), nameof(Form15PDFCreater.TinnitusLinksDB), nameof(Form15PDFCreater.TinnitusLinksKhz),
            nameof(Form15PDFCreater.Diagnose)
        };

        /// <summary>
        /// Each name must be a public bool property of Form15PDFCreater, since SavePdf assigns each
        /// check box's Checked state to it.
        /// </summary>
        private static readonly string[] CheckFields =
        {
            nameof(Form15PDFCreater.TragerEninesGeratesJa), nameof(Form15PDFCreater.TragerEninesGeratesNein),
            nameof(Form15PDFCreater.RechtsGehorgangNormal), nameof(Form15PDFCreater.RechtsGehorgangEng),
            nameof(Form15PDFCreater.RechtsGehorgangOperativErweitert), nameof(Form15PDFCreater.RechtsTrommelfellIntakt),
            nameof(Form15PDFCreater.RechtsTrommelfellDurchlochert), nameof(Form15PDFCreater.RechtsTrommelfellFeucht),
            nameof(Form15PDFCreater.LinksGehorgangNormal), nameof(Form15PDFCreater.LinksGehorgangEng),
            nameof(Form15PDFCreater.LinksGehorgangOperativErweitert), nameof(Form15PDFCreater.LinksTrommelfellIntakt),
            nameof(Form15PDFCreater.LinksTrommelfellDurchlochert), nameof(Form15PDFCreater.LinksTrommelfellFeucht),
            nameof(Form15PDFCreater.WeberL), nameof(Form15PDFCreater.WeberMed), nameof(Form15PDFCreater.WeberR),
            nameof(Form15PDFCreater.HorhilfeRechts), nameof(Form15PDFCreater.HorhilfeLinks), nameof(Form15PDFCreater.HorhilfeBeiderseits),
            nameof(Form15PDFCreater.FolgeUnfall), nameof(Form15PDFCreater.FolgeVersorgungsleiden)
        };

        /// <summary>
        /// Keys are the property names SavePdf sets; the values are the boxes whose text goes
        /// there.
        /// </summary>
        private readonly Dictionary<string, TextBox> textBoxes = new Dictionary<string, TextBox>();
        private readonly Dictionary<string, CheckBox> checkBoxes = new Dictionary<string, CheckBox>();
        private readonly ComboBox comboBoxTone = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly ComboBox comboBoxSpeech = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly ComboBox comboBoxImpedance = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        /// <summary>
        /// Passed to the Form15PDFCreater constructor when saving; checked by default.
        /// </summary>
        private readonly CheckBox checkBoxColor = new CheckBox { Text = "Color", AutoSize = true, Checked = true };
        private readonly string settingsPath;
        /// <summary>
        /// Stays null when no patient is given, and is then passed to the creator as null.
        /// </summary>
        private readonly string birthDate;

        /// <summary>
        /// The static constructor runs before the first Form15 is created, so the font resolver is
        /// in place before any PDF is drawn.
        /// </summary>
        static Form15()
        {
            FontConfigFontResolver.Install();
        }

        /// <summary>
        /// The form for the client, offering the sessions the modules hand out for it; the PDF is
        /// offered for saving in the settings folder.
        /// </summary>
        public Form15(IEnumerable<IModuleLogic> modules, string settingsPath, IPatient patient)
        {
            this.settingsPath = settingsPath;
            Text = "Form 15";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // Four columns, so two caption and editor pairs share each row; the check boxes below
            // span two columns each, so two fit per row.
            var table = new TableLayoutPanel { ColumnCount = 4, AutoSize = true, Padding = new Padding(12) };
            foreach (string field in TextFields)
            {
                textBoxes[field] = AddRow(table, field, new TextBox { Width = 260 });
            }

            var sessions = new Form15SessionProvider(modules);
            AddRow(table, Form15Session.SessionType.Tone.ToString(), comboBoxTone);
            AddRow(table, Form15Session.SessionType.Speech.ToString(), comboBoxSpeech);
            AddRow(table, Form15Session.SessionType.Imp.ToString(), comboBoxImpedance);
            // Each list starts with an empty entry that stands for no session, followed by the
            // sessions newest first.
            FillSessions(comboBoxTone, sessions.ToneSessions);
            FillSessions(comboBoxSpeech, sessions.SpeechSessions);
            FillSessions(comboBoxImpedance, sessions.ImpSessions);

            foreach (string field in CheckFields)
            {
                var checkBox = new CheckBox { Text = field, AutoSize = true };
                checkBoxes[field] = checkBox;
                table.Controls.Add(checkBox);
                table.SetColumnSpan(checkBox, 2);
            }

            table.Controls.Add(checkBoxColor);
            table.SetColumnSpan(checkBoxColor, 2);

            var buttonSave = new Button { Text = Resources.ButtonSave, Image = SuiteUiResources.pdf_file_format_symbol, ImageAlign = ContentAlignment.MiddleLeft, Size = new Size(110, 26) };
            var buttonCancel = new Button { Text = Resources.CancelButton, DialogResult = DialogResult.Cancel, Size = new Size(85, 26) };
            buttonSave.Click += (sender, args) => Save();
            table.Controls.Add(buttonSave);
            table.Controls.Add(buttonCancel);
            CancelButton = buttonCancel;
            Controls.Add(table);

            if (patient != null)
            {
                // Trimming spaces and commas drops the separator when a name part is missing. For
                // example, "Meier, " becomes "Meier", ", Anna" becomes "Anna", and with both parts
                // missing the field is empty.
                textBoxes[nameof(Form15PDFCreater.NameLine1)].Text = (patient.LastName + ", " + patient.FirstName).Trim(' ', ',');
                textBoxes[nameof(Form15PDFCreater.NameLine2)].Text = patient.Address;
                textBoxes[nameof(Form15PDFCreater.NameLine3)].Text = patient.ZipCode;
                textBoxes[nameof(Form15PDFCreater.Versicherten_Nr)].Text = patient.SocialSecurityNumber;
                // A default DateTime counts as unknown and leaves the birth date empty; otherwise
                // the current culture's short date format is used.
                birthDate = patient.BirthDate == default(DateTime) ? string.Empty : patient.BirthDate.ToShortDateString();
            }

            textBoxes[nameof(Form15PDFCreater.Datum)].Text = DateTime.Today.ToShortDateString();
        }

        /// <summary>
        /// Writes the filled-in form, its two pages on A4, to the given PDF file.
        /// </summary>
        public void SavePdf(string fileName)
        {
            // birthDate goes straight to the creator and has no text box, so it can't be edited in
            // the dialog.
            var creator = new Form15PDFCreater(checkBoxColor.Checked) { geb_am = birthDate };
            foreach (KeyValuePair<string, TextBox> field in textBoxes)
            {
                // Each key names a public property of Form15PDFCreater, so the lookup finds it and
                // receives the box's current text.
                typeof(Form15PDFCreater).GetProperty(field.Key).SetValue(creator, field.Value.Text);
            }

            foreach (KeyValuePair<string, CheckBox> field in checkBoxes)
            {
                typeof(Form15PDFCreater).GetProperty(field.Key).SetValue(creator, field.Value.Checked);
            }

            using (var document = new PdfDocument())
            {
                PdfPage first = document.AddPage();
                first.Size = PageSize.A4;
                // The empty first entry of a drop-down is a string, so the as-cast turns it into
                // null, which is passed when no session is chosen.
                creator.PrintPDFPage1(first, null, comboBoxTone.SelectedItem as Form15Session,
                    comboBoxSpeech.SelectedItem as Form15Session, comboBoxImpedance.SelectedItem as Form15Session);
                PdfPage second = document.AddPage();
                second.Size = PageSize.A4;
                creator.PrintPDFPage2(second);
                // The document is written to the file before the using block disposes it.
                document.Save(fileName);
            }
        }

        private void Save()
        {
            // Opens in the settings folder; DefaultExt adds ".pdf" when the user types a name
            // without an extension.
            using (var dialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", DefaultExt = "pdf", InitialDirectory = settingsPath })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                SavePdf(dialog.FileName);
            }

            // The dialog closes with OK only after a file was written; cancelling the file dialog
            // leaves the form open.
            DialogResult = DialogResult.OK;
        }

        private static void FillSessions(ComboBox comboBox, List<Form15Session> sessions)
        {
            // The empty entry at index 0 lets the user choose no session.
            comboBox.Items.Add(string.Empty);
            comboBox.Items.AddRange(sessions.OrderByDescending(session => session.CreatedDateTime).Cast<object>().ToArray());
            // Preselects the newest session, which sits at index 1 after the descending sort. For
            // example, sessions from three dates put the latest at index 1; with none, the empty
            // entry at index 0 stays selected.
            comboBox.SelectedIndex = sessions.Count > 0 ? 1 : 0;
        }

        /// <summary>
        /// Returns the editor so the caller can store it in the same expression, as the text-field
        /// loop does.
        /// </summary>
        private static T AddRow<T>(TableLayoutPanel table, string caption, T editor) where T : Control
        {
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(editor);
            return editor;
        }
    }
}
