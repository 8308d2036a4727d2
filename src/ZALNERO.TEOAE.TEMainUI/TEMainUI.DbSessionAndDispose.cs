/*
 * Loads the session selected in the suite database into the test manager and session list, stores
 * the report-saving menu choice in the suite settings, and releases designer components on
 * disposal.
 */
#nullable disable
namespace ZALNERO.TEOAE.TEMainUI
{
  using SELDAVEX.Common.DatabaseInterface;
  using ZALNERO.TEOAE.TELogic;
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;

  public partial class TEMainUI : Common.UI.GradientUserControl, SuiteCommon.SuiteCommonLibrary.Interfaces.IModuleLogic, INotifyPropertyChanged, Common.ModuleControlInterface.IModuleSync, Common.ModuleControlInterface.IModuleCombined, Common.ModuleControlInterface.IModuleUi, IMessageFilter, SuiteCommon.SuiteCommonLibrary.Interfaces.ISessionAutoSave
  {
    private void LoadSelectedSessionFromDb()
    {
      ISession selectedSession = this.suiteControl?.Database.SelectedPatient.SelectedSession;
      // Returns when there is no suite control or no selected session, or when the session belongs
      // to another module.
      if (selectedSession == null || selectedSession.ModuleId != ModuleId.TE_OAE.ToGuid())
        return;
      this.testManager.IsHistoric = true;
      this.iconButtonReport.Enabled = true;
      int position = 0;
      bool found = false;
      foreach (ZALNERO.TEOAE.TETestData.TeSession session in this.testManager.DataManagerObj.SessionList)
      {
        // Sessions are matched by creation date only, and position becomes the 1-based index of
        // the first match.
        ++position;
        if (session.Session.CreateDate == selectedSession.CreateDate)
        {
          found = true;
          break;
        }
      }
      // With no match, position resets to 0, so LoadSession receives -1 and the list selects index
      // 0.
      if (!found)
        position = 0;
      // LoadSession takes a zero-based index while the list index stays one higher, e.g. 2 and 3
      // for the third session.
      this.testManager.DataManagerObj.LoadSession(position - 1);
      this.sessionListControl1.SelectedIndex = position;
    }

    private void saveDatabaseReportToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.suiteControl.SuiteSetting.SaveDatabaseReport = this.saveDatabaseReportToolStripMenuItem.Checked;
    }

    protected override void Dispose(bool disposing)
    {
      // Designer components are released only on explicit disposal, not during finalization.
      if (disposing)
        this.components?.Dispose();
      base.Dispose(disposing);
    }
  }
}
