using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// The user selected a point line in a graph; the data holds that line.
    /// </summary>
    public delegate void SelectedLineChangedHandler(object sender, DPTestData data);
}
