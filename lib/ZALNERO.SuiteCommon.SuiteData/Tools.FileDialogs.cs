using System.Windows.Forms;

namespace ZALNERO.SuiteCommon.SuiteData
{
    /// <summary>
    /// File dialogs the modules share.
    /// </summary>
    public static partial class Tools
    {
        /// <summary>A dialog that asks where to save an XML file, with the given title.</summary>
        public static SaveFileDialog GetSaveXmlFileDialog(string title)
        {
            return new SaveFileDialog
            {
                Title = title,
                Filter = "xml file|*.xml",
                DefaultExt = "xml"
            };
        }
    }
}
