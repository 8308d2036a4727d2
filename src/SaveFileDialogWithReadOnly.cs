/*
 * Shows the Win32 save-file dialog through GetSaveFileName and adds a "Readonly" label and
 * checkbox to it from a hook procedure. ShowDialog fills an OPENFILENAME record from the public
 * properties, records the active form's screen and installs HookProc, which then receives the
 * dialog's messages. On WM_INITDIALOG the hook centres and enlarges the dialog and creates the two
 * extra controls. On CDN_FILEOK it copies the checkbox state into ReadOnly, and on WM_DESTROY it
 * destroys those controls. After an OK result, FileName holds the chosen path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;
using ZALNERO.Common.UI;

public class SaveFileDialogWithReadOnly
{
    private string m_Filter = "";
    public string DefaultExt { get { return m_DefaultExt; } set { m_DefaultExt = value; } }
    public string Filter { get { return m_Filter; } set { m_Filter = value; } }
    public string FileName { get { return m_FileName; } set { m_FileName = value; } }
    public bool ReadOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }
    private string m_DefaultExt = "";
    private string m_FileName = "";
    /// <summary>
    /// Window handle of the added static label, stored so WM_DESTROY can destroy it.
    /// </summary>
    private int m_LabelHandle;
    /// <summary>
    /// Window handle of the added checkbox, read on CDN_FILEOK and destroyed on WM_DESTROY; 0 until
    /// WM_INITDIALOG has run.
    /// </summary>
    private int m_CheckHandle;
    /// <summary>
    /// Set by HookProc only when the user confirms a file, so a cancelled dialog leaves the
    /// previous value.
    /// </summary>
    private bool m_ReadOnly;
    /// <summary>
    /// Set by ShowDialog before GetSaveFileName runs, because WM_INITDIALOG uses it to centre the
    /// dialog.
    /// </summary>
    private Screen m_ActiveScreen;
    const int OFN_ENABLEHOOK = 0x00000020;
    const int OFN_EXPLORER = 0x00080000;
    const int OFN_FILEMUSTEXIST = 0x00001000;
    const int OFN_HIDEREADONLY = 0x00000004;
    const int OFN_CREATEPROMPT = 0x00002000;
    const int OFN_NOTESTFILECREATE = 0x00010000;
    const int OFN_OVERWRITEPROMPT = 0x00000002;
    const int OFN_PATHMUSTEXIST = 0x00000800;
    const int SWP_NOSIZE = 0x0001;
    const int SWP_NOMOVE = 0x0002;
    const int SWP_NOZORDER = 0x0004;
    const int WM_INITDIALOG = 0x110;
    const int WM_DESTROY = 0x2;
    const int WM_NOTIFY = 0x00004E;
    const int WM_SETFONT  = 0x0030;
    const int WM_GETFONT  = 0x0031;
    const int CBS_DROPDOWNLIST = 0x0003;
    const int CBS_HASSTRINGS = 0x0200;
    const int CB_ADDSTRING = 0x0143;
    const int CB_SETCURSEL = 0x014E;
    const int CB_GETCURSEL = 0x0147;
    const uint WS_VISIBLE = 0x10000000;
    const uint WS_CHILD = 0x40000000;
    const uint WS_TABSTOP = 0x00010000;
    const uint BS_CHECKBOX = 0x00000002;
    const uint BS_AUTOCHECKBOX = 0x00000003;
    const int CDN_FILEOK = -606;
    const int BM_GETCHECK = 0x00F0;
    const int BST_CHECKED = 0x0001;

    private delegate int OFNHookProcDelegate(int hdlg,int msg,int wParam,int lParam);
    [DllImport("Comdlg32.dll", SetLastError=true, CharSet = CharSet.Auto)]
    static extern bool GetSaveFileName([In, Out] ref OPENFILENAME lpofn);
    [DllImport("Comdlg32.dll")]
    static extern int CommDlgExtendedError();
    [DllImport("user32.dll")]
    static extern bool SetWindowPos(int hWnd,int hWndInsertAfter,int X,
                                    int Y,int cx,int cy,uint uFlags);
    [DllImport("user32.dll")]
    static extern bool GetWindowRect(int hWnd, ref RECT lpRect);

    [DllImport("user32.dll")]
    static extern int GetParent(int hWnd);
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern bool SetWindowText(int hWnd, string lpString);
    [DllImport("user32.dll")]
    static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern int SendMessage(int hWnd, int Msg, int wParam, string lParam);
    [DllImport("user32.dll")]
    static extern bool DestroyWindow(int hwnd);
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern int GetDlgItem(int hDlg, int nIDDlgItem);
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    static extern int CreateWindowEx(int dwExStyle, string lpClassName,
                                     string lpWindowName, uint dwStyle,
                                     int x, int y, int nWidth, int nHeight,
                                     int hWndParent, int hMenu, int hInstance,
                                     int lpParam);
    [DllImport("user32.dll")]
    static extern bool ScreenToClient(int hWnd, ref POINT lpPoint);

    /// <summary>
    /// Returning 0 for every message leaves the dialog's default processing in place. With
    /// OFN_EXPLORER, hdlg is a child of the visible dialog, so the code works on GetParent(hdlg).
    /// </summary>
    private int HookProc(int hdlg, int msg, int wParam, int lParam)
    {
        switch (msg)
        {
            case WM_DESTROY:
                if (m_CheckHandle != 0) DestroyWindow(m_CheckHandle);
                if (m_LabelHandle != 0) DestroyWindow(m_LabelHandle);
                break;
            case WM_NOTIFY:
                // The notification code follows the hwndFrom and idFrom fields of NMHDR.
                if (lParam != 0 && m_CheckHandle != 0 &&
                    Marshal.ReadInt32(new IntPtr(lParam), IntPtr.Size * 2) == CDN_FILEOK)
                    m_ReadOnly = SendMessage(m_CheckHandle, BM_GETCHECK, 0, 0) == BST_CHECKED;
                break;
            case WM_INITDIALOG:
                // Centres on the screen of the owning form. For example, bounds 0..1920 and a
                // dialog 800 wide give x = (1920 + 0 - 800) / 2 = 560.
                Rectangle r = m_ActiveScreen.Bounds;
                RECT rc = new RECT();
                int p = GetParent(hdlg);
                GetWindowRect(p, ref rc);
                int x = (r.Right + r.Left - (rc.Right - rc.Left)) / 2;
                int y = (r.Bottom + r.Top - (rc.Bottom - rc.Top)) / 2;
                // The height grows by 32 pixels to make room for the label and checkbox placed
                // below the existing controls.
                SetWindowPos(p, 0, x, y, rc.Right - rc.Left, rc.Bottom - rc.Top + 32, SWP_NOZORDER);
               
                // The label is placed 12 pixels below the bottom-left corner of the control with
                // ID 0x441, converted from screen to the dialog's client coordinates.
                int cbox_Type = GetDlgItem(p, 0x441);
                RECT rcDlgItem = new RECT();
                GetWindowRect(cbox_Type, ref rcDlgItem);
                POINT itemCorner = new POINT();
                itemCorner.X = rcDlgItem.Left;
                itemCorner.Y = rcDlgItem.Bottom;
                ScreenToClient(p, ref itemCorner);
                int handle = CreateWindowEx(0, "STATIC", "mylabel",
                                            WS_CHILD | WS_VISIBLE | WS_TABSTOP,
                                            itemCorner.X, itemCorner.Y + 12, 200, 100,
                                            p, 0, 0, 0);
                SetWindowText(handle, "&Readonly:");
                // Copies the font of control 0x441 so the new label's text matches the dialog's
                // own text.
                int hFont = SendMessage(cbox_Type, WM_GETFONT, 0, 0);
                SendMessage(handle, WM_SETFONT, hFont, 0);

                // The checkbox is aligned 3 pixels below the bottom-left corner of the control
                // with ID 0x470.
                int cross_Type = GetDlgItem(p, 0x470);
                rcDlgItem = new RECT();
                GetWindowRect(cross_Type, ref rcDlgItem);
                itemCorner = new POINT();
                itemCorner.X = rcDlgItem.Left;
                itemCorner.Y = rcDlgItem.Bottom;
                ScreenToClient(p, ref itemCorner);
             
                POINT itemTopRight = new POINT();
                itemTopRight.X = rcDlgItem.Right;
                itemTopRight.Y = rcDlgItem.Top;
                ScreenToClient(p, ref itemTopRight);
                
                int handle2 = CreateWindowEx(0, "BUTTON", "",
                                             BS_AUTOCHECKBOX | WS_CHILD | WS_VISIBLE,
                                             itemCorner.X, itemCorner.Y + 3, 30, 30,
                                             p, 0, 0, 0);

                // The handles are stored only after both controls exist, so the other message
                // cases act only on created windows.
                m_LabelHandle = handle;
                m_CheckHandle = handle2;

                break;
        }
        return 0;
    }
    /// <summary>
    /// Sequential layout mirrors the Win32 OPENFILENAME record field by field. The last three
    /// fields exist only in the larger NT-sized form.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct OPENFILENAME
    {
        public int        lStructSize;
        public IntPtr     hwndOwner;
        public int        hInstance;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string     lpstrFilter;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string     lpstrCustomFilter;
        public int        nMaxCustFilter;
        public int        nFilterIndex;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string     lpstrFile;
        public int        nMaxFile;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string     lpstrFileTitle;
        public int        nMaxFileTitle;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string     lpstrInitialDir;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string     lpstrTitle;
        public int        Flags;
        public short      nFileOffset;
        public short      nFileExtension;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string     lpstrDefExt;
        public int        lCustData;
        public OFNHookProcDelegate lpfnHook;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string     lpTemplateName;
        public int        pvReserved;
        public int        dwReserved;
        public int        FlagsEx;

    }
    private struct POINT
    {
        public int X;
        public int Y;
    }
    private struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

    }
    /// <summary>
    /// Requires an active application form, which serves as owner and as the screen to centre on.
    /// Returns Cancel when the user dismisses the dialog and throws when the dialog reports an
    /// error code.
    /// </summary>
    public DialogResult ShowDialog()
    {
        OPENFILENAME ofn = new OPENFILENAME();
        ofn.lStructSize = Marshal.SizeOf(ofn);
        // The dialog expects filter pairs separated by null characters and ended by a double null.
        // For example, "Text|*.txt" becomes "Text\0*.txt\0", and marshalling adds the final
        // terminator.
        ofn.lpstrFilter = m_Filter.Replace('|', '\0') + "\0";
        // The 512 padding spaces give the dialog buffer room to write a longer path, and nMaxFile
        // tells it that length.
        ofn.lpstrFile = m_FileName + new string(' ', 512);
        ofn.nMaxFile = ofn.lpstrFile.Length;
        ofn.lpstrFileTitle = Path.GetFileName(m_FileName) + new string(' ',512);
        ofn.nMaxFileTitle = ofn.lpstrFileTitle.Length;
        ofn.lpstrTitle = "Save file as";
        ofn.lpstrDefExt = m_DefaultExt;
        ofn.hwndOwner = Form.ActiveForm.Handle;
        m_ActiveScreen = Screen.FromControl(Form.ActiveForm);

        // OFN_HIDEREADONLY hides the dialog's own read-only box, which is replaced by the hook's
        // checkbox. OFN_ENABLEHOOK together with OFN_EXPLORER makes the dialog call HookProc with
        // explorer-style messages.
        ofn.Flags = OFN_OVERWRITEPROMPT |
                    OFN_HIDEREADONLY |
                    OFN_PATHMUSTEXIST |
                    OFN_NOTESTFILECREATE |
                    OFN_EXPLORER |
                    OFN_ENABLEHOOK;
        ofn.lpfnHook = HookProc;
        

        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
        {
            // On non-NT platforms the size drops by 12 bytes, leaving out the three trailing int
            // fields pvReserved, dwReserved and FlagsEx.
            ofn.lStructSize = ofn.lStructSize - 12;
        }
        if (GetSaveFileName(ref ofn)==false)
        {
            // A false result with error code 0 means the user cancelled. Any other code is
            // reported in the exception message.
            int er = CommDlgExtendedError();
            if (er != 0)
                throw new ApplicationException("Couldn't show file open dialog - " + er.ToString());
            else
                return DialogResult.Cancel;
        }

        m_FileName = ofn.lpstrFile;
        return DialogResult.OK;
    }
}
