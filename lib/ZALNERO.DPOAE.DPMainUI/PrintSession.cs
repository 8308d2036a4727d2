using System.Drawing;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// A session overlaid on the graphs: the session, its position in the session list and the
    /// colour it is drawn (and printed) in.
    /// </summary>
    public class PrintSession
    {
        public PrintSession(Session session, int index, Color color)
        {
            Session = session;
            Index = index;
            Color = color;
        }

        public Session Session { get; }

        public int Index { get; }

        public Color Color { get; }
    }
}
