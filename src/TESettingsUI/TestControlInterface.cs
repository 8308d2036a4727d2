/*
 * Defines what a settings control exposes to its host: events for a protocol name or property
 * change, a bool-returning OnOK, tab order, and compatibility and validity flags.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TESettingsUI
{
    public delegate void onProtocolNameChangedDelegate(string name);

    /// <summary> describes a change to the given property</summary>
    public delegate void onPropertyChangedDelegate(object sender, PropertyChangedEventArgs e);

    interface TestControlInterface
    {
        event onProtocolNameChangedDelegate onProtocolNameChanged;
        event onPropertyChangedDelegate onPropertyChanged;
        bool OnOK();
        int TabIndex { get; set; }
        bool IsHHUCompatible { get; set; }
        bool IsValid { get; }
    };
}
