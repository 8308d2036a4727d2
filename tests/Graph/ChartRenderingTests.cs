/*
 * Renders the reflex graph's chart to bitmaps before and after curves are set and counts differing
 * pixels. This tells whether each curve was drawn without comparing exact images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ImpTestUI;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.IaGraph;

namespace Tests.Graph
{
    public class ChartRenderingTests
    {
        [Fact]
        public void TheReflexGraphDrawsItsReflexAndStimulusCurves()
        {
            using (var graph = new GeneralReflexGraph { Width = 400, Height = 300 })
            {
                graph.InitGraph();
                Bitmap empty = Draw(graph);

                var reflex = new List<XYPoint>();
                var stimulus = new List<XYPoint>();
                for (int i = 0; i <= 100; i++)
                {
                    // 101 points over 0 to 30000. The reflex is a half sine peaking at 0.2 at i =
                    // 50, and the stimulus is 0.1 only between 5000 and 25000.
                    double t = 300.0 * i;
                    reflex.Add(new XYPoint(t, 0.2 * Math.Sin(Math.PI * i / 100.0)));
                    stimulus.Add(new XYPoint(t, t > 5000 && t < 25000 ? 0.1 : 0.0));
                }
                graph.UpdateCurves(reflex, new List<XYPoint>(), EarSide.Right);
                Bitmap reflexOnly = Draw(graph);
                graph.UpdateCurves(new List<XYPoint>(reflex), stimulus, EarSide.Right);
                Bitmap both = Draw(graph);

                // The 200 and 100 pixel thresholds ask only for a visible curve, not an exact
                // drawing.
                Assert.True(Changed(empty, reflexOnly) > 200);
                Assert.True(Changed(reflexOnly, both) > 100);
            }
        }

        private static int Changed(Bitmap before, Bitmap after)
        {
            int changed = 0;
            // Before must be at least as large as after, or GetPixel throws; here the chart's size
            // does not change between draws.
            for (int x = 0; x < after.Width; x++)
            {
                for (int y = 0; y < after.Height; y++)
                {
                    if (after.GetPixel(x, y) != before.GetPixel(x, y))
                    {
                        changed++;
                    }
                }
            }
            return changed;
        }

        /// <summary>Draws the graph's chart (Mono's DrawToBitmap leaves a control's children out).</summary>
        private static Bitmap Draw(GeneralReflexGraph graph)
        {
            Chart chart = graph.Controls.OfType<Chart>().Last();
            var bitmap = new Bitmap(chart.Width, chart.Height);
            chart.DrawToBitmap(bitmap, new Rectangle(0, 0, chart.Width, chart.Height));
            return bitmap;
        }
    }
}
