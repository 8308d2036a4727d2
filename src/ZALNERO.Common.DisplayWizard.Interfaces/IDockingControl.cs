/*
 * Contract for controls that the display wizard can create, size, dock, notify and clone.
 */
using ZALNERO.Common.DisplayWizard.HelperClasses;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Common.DisplayWizard.Interfaces
{
	public interface IDockingControl
	{
        UserControl Create();

        DockStyle GetDockStyle();

        Size GetDefaultSize();

        void LoadedByDisplayWizard(List<TestEntry> testes);

        void UnloadedByDisplayWizard();

        /// <summary>
        /// PanelExport.Copy casts the result to Control, so implementers must return a Control.
        /// </summary>
        IDockingControl Clone();
	}
}
