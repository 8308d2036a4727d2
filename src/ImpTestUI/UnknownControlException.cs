/*
 * Exception whose message is "Unknown Control: " followed by the text given to its constructor.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.ETIR;

namespace ImpTestUI
{
    class UnknownControlException : System.Exception
    {
        public UnknownControlException(string control)
            : base("Unknown Control: " + control)
        {
        }
    }
}
