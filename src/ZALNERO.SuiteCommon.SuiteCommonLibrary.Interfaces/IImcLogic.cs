/*
 * Shows and hides a UI, holds an IImcServerWrapper in IMC, and raises events asking for the UI to
 * be shown or hidden.
 */
using Seldavex.Imc.ServerWrapper;
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IImcLogic
    {
        void ShowUI();
        void HideUI();

        IImcServerWrapper IMC { get; set; }

        event Action RequestShowUI;
        event Action RequestHideUI;
    }
}
