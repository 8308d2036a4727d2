namespace ZALNERO.Common.MIA2
{
    /// <summary>
    /// An examiner record as the newer module interface sees it.
    /// </summary>
    public interface IExaminer
    {
        int Id { get; set; }

        void Load();

        string FirstName { get; set; }

        string LastName { get; set; }

        string Initials { get; set; }
    }
}
