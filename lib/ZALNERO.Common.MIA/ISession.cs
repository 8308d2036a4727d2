using System.Data;

namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// A session record of the host's database; List and GetTestList return rows with an fld_id column.
    /// </summary>
    public interface ISession
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        void Delete();

        int ExaminerId { get; set; }

        int HardwareId { get; set; }

        int HardwareGroupId { get; set; }

        int SessionGroupId { get; set; }

        string CreateDate { get; set; }

        string UpdateDate { get; set; }

        string SessionName { get; set; }

        string SessionSettings { get; set; }

        string SessionDescription { get; set; }

        DataSet List();

        DataSet GetTestList();
    }
}
