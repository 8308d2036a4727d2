using ZALNERO.Common.IaGraph;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpTestUI.ReflexMatrixControl
{
    /// <summary>
    /// A reflex matrix cell's setting: its stimulus and output (the row's) and its level (the
    /// column's), and the chart that shows the cell.
    /// </summary>
    public class ReflexData
    {
        public Output Output { get; set; }

        public Stimulus Stimulus { get; set; }

        public int Level { get; set; }

        /// <summary>
        /// The chart showing the cell; null until one is attached.
        /// </summary>
        public Chart Observer { get; private set; }

        /// <summary>
        /// Ties the cell to the chart that shows it.
        /// </summary>
        public void AttachObserver(Chart chart)
        {
            Observer = chart;
        }
    }
}
