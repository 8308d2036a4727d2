using System.Drawing;

namespace ZALNERO.Common.MIA2
{
    /// <summary>
    /// The host's database as the newer module interface sees it.
    /// </summary>
    public interface IMia
    {
        int CurrentClientId { get; set; }

        int CurrentExaminerId { get; set; }

        ISession GetSessionObject { get; }

        ITest GetTestObject { get; }

        IExaminer GetExaminerObject { get; }

        void SessionFinalized();

        void RegisterModule(string hardwareName, string moduleName, string instrumentName, Bitmap bitmap);
    }
}
