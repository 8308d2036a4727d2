namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// The host's database: the current selections and a fresh record object of each kind on every Get...Object read.
    /// </summary>
    public interface IMia
    {
        int CurrentClientId { get; set; }

        int CurrentClinicId { get; set; }

        int CurrentExaminerId { get; set; }

        int CurrentInstrumentId { get; set; }

        int CurrentSessionGroupId { get; set; }

        int CurrentSessionId { get; set; }

        int CurrentUserId { get; set; }

        IClient GetClientObject { get; }

        IClinic GetClinicObject { get; }

        IExaminer GetExaminerObject { get; }

        ISession GetSessionObject { get; }

        ITest GetTestObject { get; }

        IHardware GetHardwareObject { get; }

        IHardwareGroup GetHardwareGroupObject { get; }

        IInstrument GetInstrumentObject { get; }

        IFile GetFileObject { get; }

        ISessionGroup GetSessionGroupObject { get; }

        void SessionFinalized();
    }
}
