/*
 * Shows a row of colored badges, one per WBCondition value that yields a defined prediction,
 * inside the designer's panel1. Age and AddData may be set in either order. Each one reruns
 * UpdatePanel, which moves to the UI thread and waits until a nonzero age and all three lists
 * exist. It then queries the shared WBAPredictorDataHolder for each condition and rebuilds the
 * child controls.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon;
using Label = ZALNERO.Common.UI.Label;
using Panel = ZALNERO.Common.UI.Panel;

namespace ImpTestUI.WBT
{
    public partial class PredictorPanel : UserControl
    {
        /// <summary>
        /// Stored until both a nonzero age and all three lists are available.
        /// </summary>
        private List<XYPoint> amplData;
        private List<double> phaseData;
        private List<double> yAdmittanceData;
        private AgeCategory age;

        public PredictorPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only: assigning it redraws using whatever data was already stored.
        /// </summary>
        public AgeCategory Age
        {
            set
            {
                age = value;
                UpdatePanel();
            }
        }

        public void AddData(List<XYPoint> data, List<double> phases, List<double> yAdm)
        { 
            amplData = data;
            phaseData = phases;
            yAdmittanceData = yAdm;
            UpdatePanel();
        }

        private void UpdatePanel()
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call without blocking, so the caller returns before the
                // panel is rebuilt.
                BeginInvoke(new MethodInvoker(() => UpdatePanel()));
                return;
            }
            // The enum field's default of zero counts as "no age set yet", so nothing is drawn.
            if(age == 0)
            {
                return;
            }
            if (amplData == null || phaseData == null || yAdmittanceData == null)
            {
                return;
            }

            List<string> titles = new List<string>();

            List<PredictorResult> predictions = new List<PredictorResult>();

            foreach (WBCondition condition in System.Enum.GetValues(typeof(WBCondition)))
            {
                PredictorResult prediction = WBAPredictorDataHolder.Instance().CalculatePrediction(amplData, phaseData, yAdmittanceData, age, condition);

                // Skipping NotDefined results keeps predictions and titles index-aligned for the
                // layout loop.
                if (prediction != PredictorResult.NotDefined)
                {
                    predictions.Add(prediction);
                    titles.Add(WBAPredictorDataHolder.Instance().PredictorName(condition));
                }
            }
            // Every rebuild starts from an empty panel, so earlier badges never accumulate.
            panel1.Controls.Clear();
            int left = 12;
            string good = "";
            string med = "";
            string poor = "";

            for (int k = 0; k < predictions.Count; k++)
            {
                Label title = new Label();
                Label value = new Label();
                Panel p = new Panel();
                title.AutoSize = true;
                value.AutoSize = true;

                p.RoundCorners = Corners.All;
                switch(predictions[k])
                {
                    case PredictorResult.Normal:
                        value.Text = good;
                        p.BackColor = Colors.LightGreen;
                        break;
                    case PredictorResult.Intermediate:
                        value.Text = med;
                        p.BackColor =Colors.LightYellow;
                        break;
                    case PredictorResult.BelowAverage:
                        value.Text = poor;
                        p.BackColor = Colors.LightOrange;
                        break;
                    case PredictorResult.NotDefined:
                    default:
                        value.Text = "-";
                        break;

                }

                title.Text = titles[k];
                title.Width = title.PreferredWidth;
                value.Width = value.PreferredWidth;

                // The badge is as wide as the title or the value plus 8 pixels of padding,
                // whichever is larger. For example, a title of 60 and a value of 10 give max(60,
                // 18) = 60.
                int width = System.Math.Max(title.Width, value.Width + 8);
                p.Controls.Add(value);
                panel1.Controls.Add(p);
                panel1.Controls.Add(title);
                p.Size = new System.Drawing.Size(width, 22);

                // The value is positioned relative to its badge, while the title is positioned
                // relative to panel1 and so needs the left offset. With left = 12 and width = 60,
                // the next badge starts at 80.
                value.Location = new System.Drawing.Point((width - value.Width) / 2, 4);
                title.Location = new System.Drawing.Point((width - title.Width) / 2 + left, 4);
                p.Location = new System.Drawing.Point(left, 22);

                left += width+8;

            }
        }

        internal void Clear()
        {
            // Stored data and age are kept, so the next Age or AddData call redraws.
            panel1.Controls.Clear();
        }
    }
}
