/*
 * Exposes a control with its default size and its test type, typed as a plain Enum.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZALNERO.Common.DisplayWizard.Interfaces
{
	public interface IItem
    {
        Control Control { get; }

        Enum TestType { get; }

        Size DefaultSize { get; }
    }
}
