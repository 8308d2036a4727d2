/*
 * Provides a module that does nothing, returned by the selector actions when no session is
 * selected or no configured module is found. Lifecycle, database and protocol methods have empty
 * bodies. RequestDeactivate and CanBeDeactivated both allow leaving the module, HasUnsavedData is
 * false, and the list properties return new empty arrays.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.ModuleSelection
{
    public class EmptyModule : IModuleLogic, INotifyPropertyChanged
    {
        /// <summary>
        /// The id is fixed at Module_0. The two events are declared but never raised in this class.
        /// </summary>
        public ModuleId ModuleId => ModuleId.Module_0;

        public string ModuleName => "Empty Module";

        public event PropertyChangedEventHandler PropertyChanged;
        public event ProtocolEndedDelegate ProtocolEnded;

        public void SetRegionCode(RegionCode regionCode)
        {
        }

        public bool ApplyRegionCode { get; set; }

        public void LicenseUpdated(IGeneralHardware hardware)
        {
        }

        /// <summary>
        /// ModuleSync has no setter and no initializer, so it stays null.
        /// </summary>
        public IModuleSync ModuleSync { get; }

        public Version ModuleVersion => new Version(0, 0, 0, 1);
        public void Initialize(ISuiteLogic suiteLogic)
        {
        }

        public IGeneralHardware Hardware { get; set; }


        void IModuleLogic.DisconnectFromDB()
        {
        }

        public void Close()
        {
        }

        void IModuleLogic.ConnectToDB()
        {
        }

        public void Activate()
        {
        }

        /// <summary>
        /// Always returns true, so switching away from this module is never refused.
        /// </summary>
        public bool RequestDeactivate()
        {
            return true;
        }

        public void SaveToDatabase()
        {
        }

        public void ClearActualSession()
        {
        }

        void IModuleLogic.PatientChanged()
        {
        }

        public bool HasUnsavedData => false;

        /// <summary>
        /// Each read allocates a new empty array. Arrays are fixed-size through IList, so Add or
        /// Remove on these lists throws NotSupportedException.
        /// </summary>
        public IList<ISession> Sessions => new ISession[0];
        public IList<string> ProtocolList => new string[0];

        public void StartProtocol(EarSide side, string protocolName)
        {
        }

        /// <summary>
        /// Returns null for every requested interface, so callers must handle a null result.
        /// </summary>
        public T GetInterface<T>() where T : class
        {
            return default(T);
        }

        public bool CanBeDeactivated => true;
    }
}
