using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace Tests.TEOAE
{
    /// <summary>
    /// The ear the suite tests on. The TE, DP and impedance screens take it from the suite at Initialize
    /// and use it without a check, but nothing in the suite's logic registers one yet.
    /// </summary>
    internal class TestEarSettings : IEarSettings
    {
        private EarSide currentEarSide = EarSide.Right;

        public event CurrentEarSideChangedDelegate CurrentEarSideChanged;

        public EarSide CurrentEarSide
        {
            get => currentEarSide;
            set
            {
                currentEarSide = value;
                CurrentEarSideChanged?.Invoke(value);
            }
        }

        public EarSide DefaultEarSide { get; set; } = EarSide.Right;

        public void ToggleEarSide(EarSide earSide)
        {
            CurrentEarSide = earSide == EarSide.Left ? EarSide.Right : EarSide.Left;
        }
    }
}
