using System.Collections.Generic;
using ImpTestUI;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// The base of the manual-control panels shown beside a test in manual mode: the test it
    /// controls (its index in the protocol), the height it needs in the screen's left column,
    /// the result views of the test, and the hooks a panel uses when the tester starts or stops
    /// the test or changes the ear. A panel with nothing of its own (an empty one) needs no height.
    /// </summary>
    public class ManualUserControl : ZALNERO.Common.UI.IaUserControl
    {
        private readonly List<TitanUserControl> views = new List<TitanUserControl>();

        /// <summary>The height the panel needs.</summary>
        protected int controlHeight;

        /// <summary>The index of the test the panel controls; -1 before one is chosen.</summary>
        protected int currentIndex = -1;

        public ManualUserControl()
        {
            BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>The index of the test the panel controls.</summary>
        public virtual int CurrentIndex
        {
            get { return currentIndex; }
            set { currentIndex = value; }
        }

        /// <summary>The part of the test (a reflex row) the panel runs; 0 for tests of one part.</summary>
        public int CurrentSubIndex { get; protected set; }

        /// <summary>The height the panel needs in the screen's left column.</summary>
        public int GetHeight()
        {
            return controlHeight;
        }

        /// <summary>The settings of the test the panel controls; null without one.</summary>
        protected TestSettings GetSettings()
        {
            return LogicManager.Instance().GetTestSettings(currentIndex);
        }

        /// <summary>Forgets the result views of the previous test.</summary>
        public void ClearControlList()
        {
            views.Clear();
        }

        /// <summary>Adds a result view of the test.</summary>
        public void AddControl(TitanUserControl view)
        {
            if (view != null && !views.Contains(view))
            {
                views.Add(view);
            }
        }

        /// <summary>The tester starts the test: the panel locks what may not change while it runs.</summary>
        public virtual void TestStart()
        {
        }

        /// <summary>The test stops: the panel unlocks what TestStart locked.</summary>
        public virtual void TestStop()
        {
        }

        /// <summary>The tester changes the ear.</summary>
        public virtual void ChanceSelectedEar(EarSide ear)
        {
        }
    }
}
