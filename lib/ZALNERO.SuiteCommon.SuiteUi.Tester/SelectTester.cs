/*
 * Shows the suite's testers in a fixed-size dialog, listed by initials, and lets the user pick one
 * or add a new one. On opening, the list preselects the tester the manager reports as last.
 * AddTester builds a tester from the typed initials, stores and saves it, refills the list and
 * selects it. Choose turns the current selection into SelectedTester and closes with OK. Both
 * double-clicking the list and the OK button go through Choose, so nothing here closes the dialog
 * with OK unless a tester is selected.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.SuiteCommon.SuiteUi.Tester
{
    /// <summary>
    /// Lets the user choose the examiner from the suite's testers, or enter a new one by initials.
    /// </summary>
    public class SelectTester : Form
    {
        private readonly ITesterManager testerManager;

        private readonly ListBox listBoxTesters = new ListBox();

        private readonly TextBox textBoxInitials = new TextBox();

        public SelectTester(ISuiteLogic suiteLogic)
        {
            // The manager may be null; FillList and AddTester both allow for that, leaving the
            // list empty and ignoring adds.
            testerManager = suiteLogic.GetInterface<ITesterManager>();
            Text = suiteLogic.Configuration.SuiteName;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 300);

            listBoxTesters.Location = new Point(12, 12);
            listBoxTesters.Size = new Size(276, 200);
            // List rows show each tester's Initials property rather than its ToString text.
            listBoxTesters.DisplayMember = nameof(ITester.Initials);
            listBoxTesters.DoubleClick += (sender, args) => Choose();
            textBoxInitials.Location = new Point(12, 222);
            textBoxInitials.Size = new Size(180, 20);
            var buttonNew = new Button { Text = Resources.ButtonNew, Location = new Point(203, 220), Size = new Size(85, 24) };
            buttonNew.Click += (sender, args) => AddTester();
            var buttonOk = new Button { Text = Resources.OkButton, Location = new Point(203, 262), Size = new Size(85, 26) };
            buttonOk.Click += (sender, args) => Choose();
            AcceptButton = buttonOk;
            Controls.AddRange(new Control[] { listBoxTesters, textBoxInitials, buttonNew, buttonOk });
            FillList();
        }

        /// <summary>The tester chosen; null when the dialog was left without a choice.</summary>
        public ITester SelectedTester { get; private set; }

        private void FillList()
        {
            listBoxTesters.Items.Clear();
            // A missing tester collection gives an empty list; Cast<object> is needed because
            // AddRange takes an object array.
            listBoxTesters.Items.AddRange((testerManager?.AvailebelTesters ?? Enumerable.Empty<ITester>()).Cast<object>().ToArray());
            ITester last = testerManager?.GetLastTester();
            if (last != null)
            {
                // If the returned tester is not found among the list's items, no row ends up
                // selected.
                listBoxTesters.SelectedItem = last;
            }
        }

        private void AddTester()
        {
            string initials = textBoxInitials.Text.Trim();
            if (testerManager == null || initials.Length == 0)
            {
                return;
            }

            // Each new tester gets a fresh GUID as its second argument, written as 32 hex digits
            // without hyphens ("N" format).
            ITester tester = testerManager.CreateTester(initials, Guid.NewGuid().ToString("N"));
            testerManager.AddTester(tester);
            // Saved at once, so the new tester is kept even if the dialog is then left without a
            // choice.
            testerManager.Save();
            textBoxInitials.Clear();
            FillList();
            // Done after FillList because FillList reselects the last tester; this moves the
            // selection to the new one if the list holds that same object.
            listBoxTesters.SelectedItem = tester;
        }

        private void Choose()
        {
            // With nothing selected the dialog stays open and SelectedTester keeps its value.
            if (!(listBoxTesters.SelectedItem is ITester tester))
            {
                return;
            }

            SelectedTester = tester;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
