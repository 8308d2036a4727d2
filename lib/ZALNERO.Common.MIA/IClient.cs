using System.Data;

namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// A client (patient) record of the host's database; set Id (or leave 0 for a new one) before Load, Save or SaveNew.
    /// </summary>
    public interface IClient : IPerson
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        void Delete();

        int PersonId { get; set; }

        int DefaultExaminerId { get; set; }

        string XmlInfo { get; set; }

        int GetFirm();

        int GetSessionCount();

        DataSet GetSessionList();

        DataSet List();

        int GetLastSessionGroupId();

        void AddSessionGroup(int sessionGroupId, int examinerId);
    }
}
