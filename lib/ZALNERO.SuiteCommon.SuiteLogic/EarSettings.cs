using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
    /// <summary>
    /// The ear the modules test on, shared by all of them, starting at the suite settings' default
    /// ear; the default ear is the suite settings' own.
    /// </summary>
    public class EarSettings : IEarSettings
    {
        private readonly ISuiteSettings suiteSetting;
        private EarSide currentEarSide;

        public EarSettings(ISuiteSettings suiteSetting)
        {
            this.suiteSetting = suiteSetting;
            currentEarSide = suiteSetting.DefaultEarSide;
        }

        public event CurrentEarSideChangedDelegate CurrentEarSideChanged;

        public EarSide CurrentEarSide
        {
            get { return currentEarSide; }
            set
            {
                if (currentEarSide == value)
                {
                    return;
                }

                currentEarSide = value;
                CurrentEarSideChanged?.Invoke(value);
            }
        }

        public EarSide DefaultEarSide
        {
            get { return suiteSetting.DefaultEarSide; }
            set { suiteSetting.DefaultEarSide = value; }
        }

        public void ToggleEarSide(EarSide earSide)
        {
            CurrentEarSide = earSide == EarSide.Left ? EarSide.Right : EarSide.Left;
        }
    }
}
