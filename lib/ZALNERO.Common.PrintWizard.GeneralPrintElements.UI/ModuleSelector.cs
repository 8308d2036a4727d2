/*
 * Shows one check box for each Modules flag, ticked where the given mask has that bit, and reads
 * the ticked boxes back as a mask. The boxes stack top-down in a flow panel inside a group box,
 * which is added as a single row of the ElementDialog with an empty label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.PrintWizard.GeneralPrintElements.Logic;

namespace ZALNERO.Common.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// Dialog to tick the modules whose sessions an element shows.
    /// </summary>
    public class ModuleSelector : ElementDialog
    {
        private readonly System.Windows.Forms.GroupBox groupBox;
        /// <summary>
        /// Keyed by flag so that GetModules can turn each ticked box back into its bit.
        /// </summary>
        private readonly Dictionary<Modules, System.Windows.Forms.CheckBox> boxes = new Dictionary<Modules, System.Windows.Forms.CheckBox>();

        public ModuleSelector(Modules modules)
        {
            Text = Properties.Resources.Modules;
            var list = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill, BackColor = Color.Transparent };
            // None is 0, so its box could never start ticked and would add nothing to the mask.
            foreach (Modules module in Enum.GetValues(typeof(Modules)).Cast<Modules>().Where(module => module != Modules.None))
            {
                // For example, a mask of AUD|IMP (3) ticks only AUD and IMP.
                var box = new System.Windows.Forms.CheckBox { Text = module.ToString(), AutoSize = true, Checked = (modules & module) != 0 };
                boxes.Add(module, box);
                list.Controls.Add(box);
            }

            groupBox = new System.Windows.Forms.GroupBox { AutoSize = true, BackColor = Color.Transparent };
            groupBox.Controls.Add(list);
            AddRow(string.Empty, groupBox);
        }

        /// <summary>The caption over the module list.</summary>
        public string GroupboxText
        {
            get { return groupBox.Text; }
            set { groupBox.Text = value; }
        }

        /// <summary>The ticked modules.</summary>
        public Modules GetModules
        {
            // The fold starts at None, so no ticks gives 0. Ticking TEOAE and ABR gives 4|256 =
            // 260.
            get { return boxes.Where(pair => pair.Value.Checked).Aggregate(Modules.None, (all, pair) => all | pair.Key); }
        }
    }
}
