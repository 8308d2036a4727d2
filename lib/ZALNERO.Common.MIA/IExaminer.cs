/*
 * Declares an examiner record that adds work contact fields, Department, Title, State and an
 * Evaluator flag to the IPerson fields, with the usual Load, Save, SaveNew, Delete and List calls.
 */
using System.Data;

namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// An examiner record of the host's database.
    /// </summary>
    public interface IExaminer : IPerson
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        void Delete();

        string Department { get; set; }

        bool Evaluator { get; set; }

        string Title { get; set; }

        string WorkCellularNumber { get; set; }

        string WorkEmail { get; set; }

        string WorkTelephone { get; set; }

        string WorkTelephoneDirect { get; set; }

        string State { get; set; }

        DataSet List();
    }
}
