/*
 * Raises show and hide events for subscribers on request and holds an IMC server wrapper, which
 * also switches the suite logic given to the constructor into suppressing message boxes.
 */
using System;
using Seldavex.Imc.ServerWrapper;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    public class ImcLogic : IImcLogic
    {
        private IImcServerWrapper _imc;
        private readonly ISuiteLogic _suiteLogic;

        public ImcLogic(ISuiteLogic suitelogic)
        {
            _suiteLogic = suitelogic;
        }

        public void ShowUI()
        {
            RequestShowUI?.Invoke();
        }

        public void HideUI()
        {
            RequestHideUI?.Invoke();
        }

        public event Action RequestShowUI;
        public event Action RequestHideUI;

        public IImcServerWrapper IMC
        {
            get { return _imc; }
            set
            {
                _imc = value;
                // Only a non-null wrapper sets suppression; assigning null leaves
                // SuppressMessageBoxes as it was.
                if (_imc != null)
                {
                    _suiteLogic.SuppressMessageBoxes = true; //message box not supported through iMC
                }
            }
        }
    }
}
