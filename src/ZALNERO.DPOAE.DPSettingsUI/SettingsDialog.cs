/*
 * Shows a protocol's tests in a list and an editor for the selected test, then checks the protocol
 * before closing with OK. The constructor adds one list item per test, with the TestSettings in
 * the item's Tag. It also creates one DPGramControl and one DPIOControl, which are reused for
 * every selection. Changing the selection clears the scroll panel and loads the editor that
 * matches the test type. Edits raise PropertyChanged, which marks the dialog dirty and may enable
 * OK. OK runs three checks in order and keeps the dialog open on the first failure by setting
 * DialogResult to None.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.Common.UI;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

#endregion

namespace ZALNERO.DPOAE.DPSettingsUI {
  public partial class SettingsDialog : GradientForm {
    #region Members

    /// <summary>
    /// The settings passed to the constructor; Settings returns this same reference.
    /// </summary>
    private readonly ProtocolSettings protocolSettings;
    private readonly DPGramControl dpGramControl;
    private readonly DPIOControl dpIoControl;
    /// <summary>
    /// When true, EnableControls disables every editor control whatever it is asked to do. The
    /// value is also passed to each editor's constructor and SetTest.
    /// </summary>
    private readonly Boolean isSessionProtocol;

    #endregion

    #region Properties

    public Boolean IsDirty { get; set; }

    public ProtocolSettings Settings {
      get { return protocolSettings; }
    }

    #endregion
    #region Constructor

    /// <summary>
    /// Only the item whose index equals selectedIndex is selected, so a value outside the list
    /// range (for example -1) leaves nothing selected.
    /// </summary>
    public SettingsDialog(ProtocolSettings settings, Int32 selectedIndex, Boolean isSessionProtocol, bool hasPressure) {
      this.isSessionProtocol = isSessionProtocol;
      protocolSettings = settings;

      InitializeComponent();
      UpdateResources();

      for (Int32 index = 0; index < protocolSettings.Tests.Count; index++) {
        ListViewItem item = testListView.Items.Add(new ListViewItem(protocolSettings.Tests[index].TestName));
        item.Tag = protocolSettings.Tests[index];

        if (index == selectedIndex) {
          item.Selected = true;
        }
      }
      
      // OK stays disabled until an editor reports a change; Cancel is always available.
      buttonOK.Enabled = false;

      dpGramControl = new DPGramControl(isSessionProtocol) {
        Dock = DockStyle.None,
        Location = new Point(0, 0),
        HasPressure = hasPressure
      };

      dpGramControl.PropertyChanged += TestPropertyChanged;
      
      dpIoControl = new DPIOControl {
        Dock = DockStyle.None,
        Location = new Point(0, 0),
        HasPressure = hasPressure
      };

      dpIoControl.PropertyChanged += TestPropertyChanged;
      
      // Hides the common-settings button and moves and resizes the list to take its place in the
      // group box.
      menuGroupBox2.Controls.Remove(buttonCommonSettings);
      testListView.Location = new Point(3, 3);
      testListView.Size = new Size(169, 503);
    }

    #endregion

    #region Methods

    private void UpdateResources() {
      Text = Resources.TestSetupDialogHeader;
      buttonOK.Text = ZALNERO.Common.UI.Properties.Resources.Ok;
      buttonCancel.Text = ZALNERO.Common.UI.Properties.Resources.Cancel;
    }

    private void TestPropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e) {
      IsDirty = true;
      // Because && binds tighter than ||, this reads (not factory and not read-only) or temporary.
      // For example, a factory protocol marked Temporary still enables OK.
      buttonOK.Enabled = !protocolSettings.FactoryProtocol && !protocolSettings.ReadOnly || protocolSettings.Temporary;
      // Keeps the list caption in step with a rename by reading the name back from the selected
      // item's TestSettings.
      if (e.PropertyName == "TestName" && testListView.SelectedIndices.Count > 0) {
        testListView.SelectedItems[0].Text = ((TestSettings)testListView.SelectedItems[0].Tag).TestName;
      }
    }

    private void testListView_SelectedIndexChanged(Object sender, EventArgs e) {
      // With no selection the current editor is left in the panel.
      if (testListView.SelectedIndices.Count == 0) {
        return;
      }

      TestType type = ((TestSettings)testListView.SelectedItems[0].Tag).CommonSettings.TestType;
      UpdateLayout(type);
    }

    private void buttonCommonSettings_Click(Object sender, EventArgs e) {
      // UpdateLayout with Common empties the panel and adds no editor.
      UpdateLayout(TestType.Common);
      testListView.SelectedItems.Clear();
    }

    private void buttonOK_Click(Object sender, EventArgs e) {
      // Without changes the handler returns and leaves DialogResult as it is.
      if (!IsDirty) {
        return;
      }

      // The checks run in this order, and only the first failing one shows its message.
      if (HasUnconfiguredTests()) {
        ZALNERO.Common.UI.MessageBox.Show(this, DPOAE.DPCommon.Properties.Resources.UnconfiguredTests,
                        DPOAE.DPCommon.Properties.Resources.Unconfigured);
        DialogResult = DialogResult.None;

        return;
      }

      if (TestContainesIlligalValues()) {
        ZALNERO.Common.UI.MessageBox.Show(this, DPOAE.DPCommon.Properties.Resources.IlligalDPIOSettings, DPOAE.DPCommon.Properties.Resources.Unconfigured);
        DialogResult = DialogResult.None;

        return;
      }

      if (TestContainesEmptyNames()) {
        ZALNERO.Common.UI.MessageBox.Show(this, DPOAE.DPCommon.Properties.Resources.String_EnterName, DPStatic.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        DialogResult = DialogResult.None;

        return;
      }
      
      DialogResult = DialogResult.OK;
    }

    private void buttonCancel_Click(Object sender, EventArgs e) {
      // Clearing IsDirty lets the caller treat a cancelled dialog as unchanged.
      IsDirty = false;
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    ///   This method enables/disables all controls in an control subtree.
    /// </summary>
    /// <param name="control"> Root of the control tree. </param>
    /// <param name="enabled"> False - disable controls, true - enable controls. </param>
    private void EnableControls(Control control, Boolean enabled) {
      // A session protocol is always shown read-only.
      if (isSessionProtocol) {
        enabled = false;
      }

      /* Special case for CommonDPSettingsControl. */
      if (control.Name == "commonDPSettingsControl1") {
        ((CommonDPSettingsControl)control).Enabled = enabled;
        return;
      } 
      
      // For these list boxes the owning editor, three parents up, is switched through
      // EnableListView instead of toggling the list box itself.
      if (control.Name == "listBoxFrequencies")
      {
        ((DPGramControl)control.Parent.Parent.Parent).EnableListView = enabled;
        return;
      }

      if (control.Name == "listBoxLevels")
      {
        ((DPIOControl)control.Parent.Parent.Parent).EnableListView = enabled;
        return;
      }

      // Only these control types are switched directly; other containers keep their own state but
      // can still be descended into.
      if (control is ZALNERO.Common.UI.TabPage || control is ZALNERO.Common.UI.ListBox || control is ZALNERO.Common.UI.Button || control is ZALNERO.Common.UI.TextBox || control is ZALNERO.Common.UI.RadioButton) {
        control.Enabled = enabled;
      }

      // Children are visited only while this control's Enabled differs from the target value.
      if (control.HasChildren && control.Enabled != enabled) {
        foreach (Control item in control.Controls) {
          EnableControls(item, enabled);
        }
      }
    }

    private Boolean HasUnconfiguredTests() {
      var hasUnconfiguredTests = false;
      if (protocolSettings != null) {
        foreach (TestSettings testSettings in protocolSettings.Tests) {
          // A Sweep test needs at least one frequency and a Quick test at least one level; one
          // failing test is enough to stop the loop.
          if ((testSettings.CommonSettings.Frequencies.Count == 0 && testSettings.CommonSettings.TestType == TestType.Sweep) ||
              (testSettings.CommonSettings.Levels.Count == 0 && testSettings.CommonSettings.TestType == TestType.Quick)) {
            hasUnconfiguredTests = true;
            break;
          }
        }
      }

      return hasUnconfiguredTests;
    }

    private Boolean TestContainesIlligalValues() {
      if (protocolSettings == null) {
        return false;
      }

      foreach (TestSettings testSettings in protocolSettings.Tests) {
        if (testSettings.CommonSettings.TestType == TestType.Quick) {
          foreach (Level level in testSettings.CommonSettings.Levels) {
            // A Quick test fails if any of its levels is above the maximum allowed for its
            // frequency. For example, with a maximum of 70, a level of 75 returns true.
            if (DpSettingsDefaultValues.GetMaximal(testSettings.CommonSettings.Frequency.Value) < level.Value) {
              return true;
            }
          }
        }
      }
      return false;
    }

    private Boolean TestContainesEmptyNames() {
      if (protocolSettings == null) {
        return false;
      }

      foreach (TestSettings testSettings in protocolSettings.Tests) {
        // Trim makes names made only of spaces count as empty; for example, "  " trims to length
        // 0.
        if (testSettings.TestName.Trim().Length <= 0) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    ///   This method update the control layout.
    /// </summary>
    /// <param name="type"> The current chosen test type. </param>
    private void UpdateLayout(TestType type) {
      // The panel is cleared so that it holds at most one editor. Sweep tests use the
      // DPGramControl and Quick tests use the DPIOControl, each loaded with the selected test
      // through SetTest. Editing is allowed unless the protocol is a factory one that is not
      // temporary.
      panel1.SuspendLayout();
      panel1.Clear();

      switch (type) {
        case TestType.Sweep:
          panel1.Controls.Add(dpGramControl);
          dpGramControl.SetTest((TestSettings) testListView.SelectedItems[0].Tag, isSessionProtocol);
          EnableControls(dpGramControl, !protocolSettings.FactoryProtocol || protocolSettings.Temporary);
          break;

        case TestType.Quick:
          panel1.Controls.Add(dpIoControl);
          dpIoControl.SetTest((TestSettings) testListView.SelectedItems[0].Tag, isSessionProtocol);
          EnableControls(dpIoControl, !protocolSettings.FactoryProtocol || protocolSettings.Temporary);
          break;

        case TestType.Common:
          break;
      }

      panel1.ResumeLayout(true);
    }

    #endregion
  }
}
