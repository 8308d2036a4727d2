/*
 * Static WinForms helpers for suite screens. One extension method places a warning icon with a
 * tooltip beside a test button. SaveToDatabase runs a save delegate and turns permission and
 * disk-space exceptions into error dialogs. GenerateLanguageSetup fills a menu with one item per
 * available language; clicking an item stores that culture name in the suite settings and updates
 * the check marks.
 */
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.Logic.Tools;
using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using Colors = ZALNERO.Common.UI.Colors;
using IConfiguration = ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces.IConfiguration;

namespace ZALNERO.SuiteCommon.SuiteUi
{
  public static class UiTools
  {
    /// <summary>
    /// The 16-pixel icon is placed at x 3 and centred vertically on the button. For example, a
    /// 30-pixel button at y 100 gives y (30-16)/2+100 = 107. It is added to the panel, not to the
    /// button, and BringToFront keeps it drawn above the button.
    /// </summary>
    public static void AddLicenseIndicator(this TestButton testButton, ScrollPanel scrollPanelTests)
    {
      ZALNERO.Common.UI.Label licenseIndicator = new ZALNERO.Common.UI.Label()
      {
        Image = Resources.TestButtonWarning_16x16,
        Location = new System.Drawing.Point(3, (testButton.Height - 16) / 2 + testButton.Location.Y),
        Height = 16,
        Width = 16
      };

      string licenseIndicatorTooltipText = "Test type or applied settings not licensed.";

      ZALNERO.Common.UI.ToolTip toolTipLicenseIndicator = new ZALNERO.Common.UI.ToolTip();
      toolTipLicenseIndicator.SetToolTip(licenseIndicator, licenseIndicatorTooltipText);
      scrollPanelTests.Controls.Add(licenseIndicator);
      licenseIndicator.BringToFront();
    }

    /// <summary>
    /// Adapter for saves that return nothing: an action that completes counts as success, so the
    /// result is true.
    /// </summary>
    public static bool SaveToDatabase(IWin32Window parent, IConfiguration configuration, ModuleId moduleId, IDatabase database, Action saveAction)
    {
      return SaveToDatabase(parent, configuration, moduleId, database, () => { saveAction(); return true; });
    }

    /// <summary>
    /// Returns the delegate's own result, or false after a handled exception has shown its dialog.
    /// Any other exception is rethrown unchanged.
    /// </summary>
    public static bool SaveToDatabase(IWin32Window parent, IConfiguration configuration, ModuleId moduleId, IDatabase database, Func<bool> saveFunction)
    {
      try
      {
        return saveFunction();
      }
      catch(Exception e)
      {
        // On an Access database, a permission failure shows a licence text instead of the
        // exception message. On other databases it shows e.Message.
        if(e is DatabasePermissionException && database.DatabaseType == DatabaseType.Access)
          SuiteMessage.Show(parent, configuration, moduleId, Resources.Dialog_EchoLicenseMissing_InfoText,
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        else if(e is NoAvailableSpaceException || e is DatabasePermissionException)
          SuiteMessage.Show(parent, configuration, moduleId, e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        else
          throw;
      }
      return false;
    }

    public static void GenerateLanguageSetup(IWin32Window owner, ISuiteLogic suiteLogic, ResourceManager resourceManager, ToolStripMenuItem parentMenuItem)
    {
      var langSupport = LanguageSupport.Instance(suiteLogic.Configuration.InstallPath, resourceManager);

      parentMenuItem.DropDownItems.Clear();
      // Check marks are refreshed from the stored setting each time the menu opens, not when the
      // items are built.
      parentMenuItem.DropDownOpening += (sender, args) =>
        MarkSelectedLanguage(parentMenuItem, suiteLogic.SuiteSetting.Language);

      foreach(var cultureInfo in langSupport.GetListLanguages())
      {
        var toolStripMenuItemLanguage = new ToolStripMenuItem(cultureInfo.DisplayName)
        {
          BackColor = Colors.GreenLight,
          Name = cultureInfo.Name + "ToolStripMenuItemLangugage",
          Tag = cultureInfo
        };
        // Each item's Tag holds its CultureInfo, which the click handler reads back.
        toolStripMenuItemLanguage.Click += (sender, args) =>
          HandleLanguageMenuItemClick(owner, sender as ToolStripMenuItem, parentMenuItem, suiteLogic);

        parentMenuItem.DropDownItems.Add(toolStripMenuItemLanguage);
      }
    }

    private static void HandleLanguageMenuItemClick(IWin32Window owner,
      ToolStripMenuItem sender, ToolStripDropDownItem selectedLanguageToolStripMenuItem,
      ISuiteLogic suiteLogic)
    {
      // Skips items without a CultureInfo tag, and clicks on the language that is already checked.
      if (!(sender?.Tag is CultureInfo info) || sender.Checked)
        return;

      // Only the stored setting changes here; nothing in the open UI is re-localized.
      suiteLogic.SuiteSetting.Language = info.Name;
      MarkSelectedLanguage(selectedLanguageToolStripMenuItem, suiteLogic.SuiteSetting.Language);

      SuiteMessage.Show(owner, suiteLogic.Configuration, Resources.textRestartApplicationLanguageChanged,
        MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private static void MarkSelectedLanguage(ToolStripDropDownItem parentMenuItem, string selectedLanguage)
    {
      // Cast expects every drop-down entry to be a ToolStripMenuItem. An item is checked only when
      // its culture Name equals the stored text exactly.
      parentMenuItem?.DropDownItems
        .Cast<ToolStripMenuItem>()
        .ForEach(x => x.Checked = (x.Tag as CultureInfo)?.Name == selectedLanguage);
    }
  }
}
