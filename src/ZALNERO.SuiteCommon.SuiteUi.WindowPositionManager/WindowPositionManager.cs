/*
 * Keeps a form's placement between runs in one XML file in the given folder.
 * SaveCurrentSizeAndPosition serializes the form's bounds, state and the screens' working areas,
 * then overwrites the file. RequestLastSizeAndPosition reads the file back and applies it to a
 * form. When the data is missing, empty or unreadable, or an exception occurs while applying it,
 * the form is maximized.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZALNERO.SuiteCommon.SuiteUi.WindowPositionManager
{
  public class WindowPositionManager
  {
    readonly string dataFile;

    public WindowPositionManager(string dataPath)
    {
      // Joined with a backslash, so a dataPath that already ends in a separator produces a doubled
      // one.
      dataFile = dataPath + @"\SuiteWinposition.xml";
    }

    public void SaveCurrentSizeAndPosition(Form form)
    {
      if (form == null)
        return;

      try
      {
        string windowInformation = WindowPosAndStyleToString(form);
        if (File.Exists(dataFile))
          File.Delete(dataFile);

        StreamWriter sw = new StreamWriter(dataFile);
        sw.Write(windowInformation);
        sw.Close();
        sw.Dispose();
      }
      catch{}
    }

    public void RequestLastSizeAndPosition(Form form)
    {
      if (form == null)
        return;

      try
      {
        string savedWindowInformation = "";
        if (File.Exists(dataFile))
        {
          StreamReader sr = new StreamReader(dataFile);
          savedWindowInformation = sr.ReadToEnd();
          sr.Close();
        }

        // Empty text means no file, an empty file, or a failed save that wrote nothing.
        if (savedWindowInformation != "")
          WindowPosAndStyleFromString(savedWindowInformation, form);
        else
          form.WindowState = FormWindowState.Maximized;
      }
      catch
      {
        form.WindowState = FormWindowState.Maximized;
      }
    }

    /// <summary>
    /// Screens are compared by their position in Screen.AllScreens, so the same monitors listed in
    /// a different order count as a changed layout.
    /// </summary>
    private bool IdenticalScreenConfiguration(List<Rectangle> savedScreenInfo)
    {
	    if (savedScreenInfo.Count != Screen.AllScreens.Length)
        return false;

      for (int index = 0; index < savedScreenInfo.Count; index++)
      {
        if (savedScreenInfo[index] != Screen.AllScreens[index].WorkingArea)
          return false;
      }
      return true;
    }

    private void WindowPosAndStyleFromString(string windowInformation, Form formToAdjust)
    {
      try
      {
        var ms = new MemoryStream(System.Text.Encoding.Default.GetBytes(windowInformation));
        var serializer = new XmlSerializer(typeof(WindowPositionData));

        WindowPositionData data = serializer.Deserialize(ms) as WindowPositionData;
        switch (data.WindowState)
        {
          case FormWindowState.Normal:
            // Saved bounds are applied only when the screen layout is unchanged. Otherwise the
            // form keeps its default placement but still gets the Normal state.
            if (IdenticalScreenConfiguration(data.WorkingArea))
            {
              formToAdjust.Location = data.Location;
              formToAdjust.Size = data.Size;
              formToAdjust.StartPosition = FormStartPosition.Manual;
            }
            break;

          case FormWindowState.Maximized:
            // With a manual start position, the form takes MaximisedPoint as its location before
            // it is maximized.
            formToAdjust.Location = data.MaximisedPoint;
            formToAdjust.StartPosition = FormStartPosition.Manual;
            break;
        }
        // Minimized matches no case above, so it is restored with no placement change.
        formToAdjust.WindowState = data.WindowState;
      }
      catch
      {
        formToAdjust.WindowState = FormWindowState.Maximized;
      }
    }

    private string WindowPosAndStyleToString(Form mainForm)
    {
      try
      {
        var positionData = new WindowPositionData();
        positionData.Location = mainForm.Location;
        positionData.Size = mainForm.Size;
        positionData.WindowState = mainForm.WindowState;

        foreach (var screen in Screen.AllScreens)
          positionData.WorkingArea.Add(screen.WorkingArea);

        var ms = new MemoryStream();
        var serializer = new XmlSerializer(typeof(WindowPositionData));
        serializer.Serialize(ms, positionData);

        // Reading decodes with Encoding.Default as well, so the text matches what
        // WindowPosAndStyleFromString parses.
        return System.Text.Encoding.Default.GetString(ms.ToArray());
      }
      catch
      {
        // This empty string is saved as an empty file, which reading treats as having no saved
        // data.
        return "";
      }
    }
  }
}
