using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.IaGraph;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// The DP I/O graph: the DP level and noise floor over the stimulus level L1 at one F2
    /// frequency.
    /// </summary>
    public class TestUIIO : TestUIPoints
    {
        public TestUIIO()
        {
            Axis x = CoordinateSystem.XAxis;
            x.SetUnits("L1 dB SPL");
            x.AddLabels(20, 80, 6);
            x.SetAutoGrid(20, 80, 6, LineStyle.Dot);
            Axis y = CoordinateSystem.YAxis;
            y.SetUnits("dB SPL");
            y.AddLabels(-20, 40, 6);
            y.SetAutoGrid(-20, 40, 6, LineStyle.Dot);
            SetRange(20, 80, -20, 40);
        }

        /// <summary>
        /// Marks a level the user added to the test.
        /// </summary>
        public void AddLevel(Level level)
        {
            AddPointMarker(level.Value);
            Redraw();
        }

        protected override double X(DPTestLine line)
        {
            return line.L1;
        }

        protected override IEnumerable<KeyValuePair<double, string>> PlannedPoints(CommonSettings settings)
        {
            return settings.Levels.Select(level => new KeyValuePair<double, string>(level.Value, level.Guid));
        }

        protected override string PointGuid(DPTestLine line)
        {
            return line.LevelGuid;
        }
    }
}
