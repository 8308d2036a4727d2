using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ImpCommon;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpTestUI
{
    /// <summary>
    /// The row of example absorbance curves below a wideband absorbance graph, a tile for each
    /// middle-ear condition with example data. Clicking a tile selects its condition (the other
    /// tiles are deselected) and passes its curve on to be drawn over the measured one; clicking
    /// it again deselects it. Dragging the panel's top edge asks the graph for another height.
    /// </summary>
    public class WideBandAbsorbanceExamplePanel : UserControl
    {
        private const int GripHeight = 6;
        private readonly List<WideBandAbsorbanceExampleControl> examples = new List<WideBandAbsorbanceExampleControl>();
        private readonly List<WBAExampleCondition> exampleConditions = new List<WBAExampleCondition>();
        private int dragStartY = -1;
        private int dragStartHeight;

        public WideBandAbsorbanceExamplePanel()
        {
            DoubleBuffered = true;
            BackColor = Color.Transparent;
            Height = 120;
            foreach (WBAExampleCondition condition in Enum.GetValues(typeof(WBAExampleCondition)).Cast<WBAExampleCondition>().Distinct())
            {
                List<XYPoint> data = WBAExampleDataHolder.Instance().GetExampleData(condition);
                if (data == null || data.Count == 0)
                {
                    continue;
                }
                var example = new WideBandAbsorbanceExampleControl
                {
                    Condition = condition,
                    Color = WBAExampleDataHolder.Instance().ExampleColor(condition),
                    Data = data
                };
                example.ShowWbaExampleData += OnExampleSelected;
                examples.Add(example);
                exampleConditions.Add(condition);
                Controls.Add(example);
            }
            Resize += (sender, e) => LayoutExamples();
            MouseDown += OnGripMouseDown;
            MouseMove += OnGripMouseMove;
            MouseUp += (sender, e) => dragStartY = -1;
            LayoutExamples();
        }

        /// <summary>
        /// The panel asks its graph for this height (dragged at its top edge).
        /// </summary>
        public event SetHeightDelegate SetHeight;

        /// <summary>
        /// A condition was selected (None when deselected), with its example curve and colour.
        /// </summary>
        public event ShowWbaExampleDataDelegate ShowWbaExampleData;

        /// <summary>
        /// Shows the condition as the selected one (none for None), without telling the graph.
        /// </summary>
        public void SetExample(WBAExampleCondition condition)
        {
            for (int i = 0; i < examples.Count; i++)
            {
                examples[i].ShowSelectedData(false);
            }
            int index = exampleConditions.IndexOf(condition);
            if (index >= 0 && condition != WBAExampleCondition.None)
            {
                examples[index].BackColor = Color.Orange;
            }
        }

        private void OnExampleSelected(WBAExampleCondition condition, List<XYPoint> data, Color color)
        {
            foreach (WideBandAbsorbanceExampleControl example in examples)
            {
                example.ShowSelectedData(true);
            }
            ShowWbaExampleData?.Invoke(condition, data, color);
        }

        private void LayoutExamples()
        {
            if (examples.Count == 0)
            {
                return;
            }
            int width = Math.Max((Width - 4) / examples.Count, 8);
            int height = Math.Max(Height - GripHeight, 8);
            for (int i = 0; i < examples.Count; i++)
            {
                examples[i].SetBounds(2 + i * width, GripHeight, width - 2, height);
            }
        }

        private void OnGripMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Y <= GripHeight)
            {
                dragStartY = PointToScreen(e.Location).Y;
                dragStartHeight = Height;
            }
        }

        private void OnGripMouseMove(object sender, MouseEventArgs e)
        {
            Cursor = e.Y <= GripHeight ? Cursors.HSplit : Cursors.Default;
            if (dragStartY < 0 || e.Button != MouseButtons.Left)
            {
                return;
            }
            int height = dragStartHeight + dragStartY - PointToScreen(e.Location).Y;
            SetHeight?.Invoke(height);
        }
    }
}
