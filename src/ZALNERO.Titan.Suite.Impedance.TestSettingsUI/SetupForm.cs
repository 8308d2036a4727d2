/*
 * Declares a callback type taking a string, and an interface through which settings forms report
 * validity, save, report changes, switch to read-only and raise change events.
 */
using System;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public delegate void NameChangedDelegate(String name);

    interface SetupFormInterface
    {
        bool IsValid();
        bool Save();
        bool ControlChanged();
        void SetReadOnly(bool isReadOnly);   
       
        event EventHandler TestPropertyChangedEvent;
        event NameChangedDelegate NameChanged;
    }
}
