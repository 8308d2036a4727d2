/*
 * Draws a vertical strip with one equal-height field per visible module and highlights the
 * selected module's field. Hovering shows the module's name as a tooltip, and clicking switches to
 * that module. Painting and hit testing both rebuild the visible module list and use the same
 * FieldBounds layout. Suite events for a module change or a change to the module set trigger a
 * repaint.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// The strip at the suite's edge with one field per shown module; clicking a field changes to
    /// that module, and the shown module's field is highlighted.
    /// </summary>
    public class ModuleSelector : UserControl
    {
        private readonly ISuiteLogic suiteLogic;

        private readonly ToolTip toolTip = new ToolTip();

        public ModuleSelector(ISuiteLogic suiteLogic)
        {
            this.suiteLogic = suiteLogic;
            DoubleBuffered = true;
            // Repaints on a module switch or a change to the module set, so the highlight and the
            // fields stay current.
            suiteLogic.ModuleChanged += module => Invalidate();
            suiteLogic.ModulesCollectionChanged += (sender, args) => Invalidate();
        }

        /// <summary>
        /// Rebuilt on every call from the module settings, so a hidden module gets no field and the
        /// fields below it move up.
        /// </summary>
        private IModuleLogic[] ShownModules =>
            suiteLogic.Modules.Where(module => suiteLogic.SuiteSetting.GetModuleSetting(module.ModuleId).IsVisible).ToArray();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            IModuleLogic[] modules = ShownModules;
            for (int i = 0; i < modules.Length; i++)
            {
                Rectangle field = FieldBounds(i, modules.Length);
                // Compared by reference, so only the instance held as SelectedModule is
                // highlighted.
                bool selected = ReferenceEquals(modules[i], suiteLogic.SelectedModule);
                using (var brush = new SolidBrush(selected ? SystemColors.Highlight : SystemColors.ControlDark))
                {
                    e.Graphics.FillRectangle(brush, field);
                }

                e.Graphics.DrawRectangle(SystemPens.ControlLightLight, field);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            IModuleLogic module = ModuleAt(e.Location);
            // An empty text clears the tooltip when the pointer is outside every field.
            toolTip.SetToolTip(this, module?.ModuleName ?? string.Empty);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            IModuleLogic module = ModuleAt(e.Location);
            if (module != null)
            {
                suiteLogic.ChangeModule(module.ModuleId);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Field heights follow the control's height, so a resize must repaint.
            Invalidate();
        }

        private IModuleLogic ModuleAt(Point location)
        {
            IModuleLogic[] modules = ShownModules;
            for (int i = 0; i < modules.Length; i++)
            {
                if (FieldBounds(i, modules.Length).Contains(location))
                {
                    return modules[i];
                }
            }

            // Null when the point lies in leftover pixels below the last field or no module is
            // shown.
            return null;
        }

        private Rectangle FieldBounds(int index, int count)
        {
            // Max avoids division by zero when no module is shown. For example, Height 301 with 4
            // modules gives 75 per field, and the last pixel row stays unused; width and height
            // are one less so the outline stays inside.
            int height = Height / Math.Max(count, 1);
            return new Rectangle(0, index * height, Width - 1, height - 1);
        }
    }
}
