using System;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;

namespace ZALNERO.SuiteCommon.SuiteLogic
{
  /// <summary>
  /// Delegate called when request the suite what to do:
  /// Hiding, Closing or separating combined suites to individual
  /// </summary>
  public delegate void RequestDeactivateCombinedDelegate(ref bool cancel);

  /// <summary>
  /// Delegate ise to ask for a yes no question in the suite.
  /// </summary>
  public delegate Result MessageQuestionDelegate(string messageText, string title);

  /// <summary>
  /// Delegate asking for the database connection to stop doing what it is currently doing (except backup)
  /// </summary>
  public delegate void DatabaseConnectionLostDelegate();

  /// <summary>
  /// Delegate asking for a password to connect to the database under NOAH
  /// </summary>
  public delegate string PasswordDialogDelegate(string password);

  /// <summary>
  /// Delegate asking for a password to unlock the PC to run this application
  /// </summary>
  public delegate string UnlockDialogDelegate();

  /// <summary>
  /// Delegate asking to show the about box
  /// </summary>
  public delegate void AboutSuiteDelegate();

  /// <summary>
  /// Delegate for a session having been skipped (could happens in multichannel)
  /// </summary>
  public delegate void SessionSkippedDelegate(DateTime createDate);

  /// <summary>
  /// Takes no arguments and returns nothing. Unlike RequestDeactivateCombinedDelegate, it offers no
  /// cancel flag.
  /// </summary>
  public delegate void CloseRequestDelegate();
  /// <summary>
  /// Takes no arguments, so handlers cannot tell which object is disposing.
  /// </summary>
  public delegate void DisposingNow();

  /// <summary>
  /// Side comes from SuiteCommonLibrary.Enums.
  /// </summary>
  public delegate void EarSideChangedDelegate(Side earSide);
  /// <summary>
  /// The path is handed over as a string for the handler to open.
  /// </summary>
  public delegate void ShowOperationManualDelegate(string pathToOperationManual);
}
