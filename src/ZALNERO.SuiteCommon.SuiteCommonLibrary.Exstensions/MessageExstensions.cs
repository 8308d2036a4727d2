/*
 * Reads keyboard details from a Windows Forms Message: whether it is a key-down or key-up message,
 * system variants included, and which of a few modifier keys or Space it was. The key is found by
 * masking the message's lParam and looking the result up in a fixed table of known values.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Exstensions
{
    public static class MessageExstensions
    {
        public static Keys ExtractSystemKey(this Message message)
        {
            // The mask (1<<25) - 1 keeps bits 0 to 24 of lParam; any masked value not found in
            // KeyMap yields Keys.None.
            var key = (ulong) ((long)message.LParam & SystemConstants.ProcesskeyMask);
           
            if (KeyMap.ContainsKey(key)) return KeyMap[key];
            return Keys.None;
        }

        public static bool IsKeyUpMessage(this Message message)
        {
            return message.Msg == SystemConstants.WmKeyup || message.Msg == SystemConstants.WmSyskeyup;
        }

        public static bool IsKeyDownMessage(this Message message)
        {
            return message.Msg == SystemConstants.WmKeydown || message.Msg == SystemConstants.WmSyskeydown;
        }

        private static class SystemConstants
        {
            /// <summary>
            /// These are the standard Win32 ids WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN and
            /// WM_SYSKEYUP.
            /// </summary>
            public const int WmKeydown     = 0x0100;
            public const int WmKeyup       = 0x0101;
            public const int WmSyskeydown  = 0x0104;
            public const int WmSyskeyup    = 0x0105;
            public const int ProcesskeyMask  = (1<<25) - 1; 
            
            public const ulong LControlKey   = 1900545;
            public const ulong LShiftKey     = 2752513;
            public const ulong RControlKey   = 18677761;
            public const ulong RShiftKey     = 3538945;
            public const ulong Space         = 3735553;
        }

        /// <summary>
        /// Maps masked lParam values to Keys; only these five keys can ever be reported.
        /// </summary>
        private static readonly Dictionary<ulong, Keys> KeyMap = new Dictionary<ulong, Keys>()
                                                               {
                                                                       {SystemConstants.RShiftKey, Keys.RShiftKey},
                                                                       {SystemConstants.LShiftKey, Keys.LShiftKey},
                                                                       {SystemConstants.RControlKey, Keys.RControlKey},
                                                                       {SystemConstants.LControlKey, Keys.LControlKey},
                                                                       {SystemConstants.Space, Keys.Space}
                                                               };
    }
}
