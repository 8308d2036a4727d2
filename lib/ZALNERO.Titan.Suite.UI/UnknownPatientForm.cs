using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.SuiteCommon.SuiteLogic.Helpers;
using ZALNERO.Titan.Suite.UI.Session_Download;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// The form's construction: the instrument's client it asks about, the database and its client
    /// search, and the search fields offered.
    /// </summary>
    internal partial class UnknownPatientForm
    {
        /// <summary>
        /// Asks for the database client of the instrument's client held by the wrapper; counter is
        /// added to the caption (e.g. " (2/5)").
        /// </summary>
        public UnknownPatientForm(PatientWrapper patient, IDatabase database, ClientSearch clientSearch, string counter)
        {
            Patient = patient;
            hwPatient = patient.Patient;
            this.database = database;
            patientSearcher = clientSearch;
            // Clients that share more details with the instrument's client are offered first; the
            // last pattern (no detail) offers every client.
            matchOrder = new[]
            {
                Match.Id,
                Match.FirstName | Match.LastName | Match.Birthdate,
                Match.LastName | Match.Birthdate,
                Match.FirstName | Match.LastName,
                Match.LastName,
                Match.None
            };
            InitializeComponent();
            UpdateResources(counter);
            for (int index = 0; index < 7; index++)
            {
                comboBoxSearchField.Items.Add(ComboResources(index));
            }

            comboBoxSearchField.SelectedIndex = 0;
        }
    }
}
