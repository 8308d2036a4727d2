/*
 * Contract for activating a component against an IDatabase, deactivating and closing it, with
 * hooks for extra steps run on activation (given an ISuiteLogic) and on deactivation, and an event
 * to request closing.
 */
using SELDAVEX.Common.DatabaseInterface;
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public delegate void RequestCloseDelegate();

    public interface IActivationControl
    {
        void Activate(IDatabase database);
        void Deactivate();
        bool Close();
        event RequestCloseDelegate RequestClose;

        void RegisterDeactivationStep(Action deactivationStep);
        void RegisterActivationStep(Action<ISuiteLogic> activationStep);
    }
}
