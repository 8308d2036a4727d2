/*
 * Contract for a suite module: its identity, region code, hardware, sessions, protocols and
 * database link. Initialize receives the ISuiteLogic, and ProtocolEnded reports whether a protocol
 * was completed. Property changes are announced through INotifyPropertyChanged, and further
 * services are reached through GetInterface.
 */
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ModuleControlInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// The completed flag is what ProtocolEnded hands to its handlers.
    /// </summary>
    public delegate void ProtocolEndedDelegate(bool completed);

    public interface IModuleLogic: INotifyPropertyChanged
    {
        void SetRegionCode(RegionCode regionCode);

        /// <summary>
        /// Write-only, so callers cannot read the applied value back through this interface.
        /// </summary>
        bool ApplyRegionCode { set; }

        void LicenseUpdated(IGeneralHardware hardware);

        IModuleSync ModuleSync { get; }

        ModuleId ModuleId { get; }
        string ModuleName { get; }
        Version ModuleVersion { get; }

        /// <summary>
        /// Receives the suite logic, which gives the module access to the database, settings and
        /// the other modules.
        /// </summary>
        void Initialize(ISuiteLogic suiteLogic);

        IGeneralHardware Hardware { get; set; }

        void Close();

        void Activate();

        /// <summary>
        /// 2-Stage Deactivate.
        /// module saves ist own data
        /// </summary>
        bool RequestDeactivate();

        void SaveToDatabase();

        void ClearActualSession();

        bool HasUnsavedData { get; }

        IList<ISession> Sessions { get; }

        IList<string> ProtocolList { get; }

        void StartProtocol(EarSide side, string protocolName);

        event ProtocolEndedDelegate ProtocolEnded;

        /// <summary>
        /// The class constraint restricts T to reference types, so null is a possible result.
        /// </summary>
        T GetInterface<T>() where T : class;

        bool CanBeDeactivated { get; }

        /// <summary>
        /// Paired with ConnectToDB below, which takes no arguments either.
        /// </summary>
        void DisconnectFromDB();

        void ConnectToDB();

        /// <summary>
        /// Gets called from the suite logic, when the selected patient changes.
        /// </summary>
        void PatientChanged();
    }
}
