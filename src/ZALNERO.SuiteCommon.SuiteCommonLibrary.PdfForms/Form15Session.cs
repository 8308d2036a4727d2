/*
 * Pairs one stored session with delegates that draw it to a System.Drawing Graphics or a PdfSharp
 * XGraphics and that turn it into text lines. Each instance is tagged with a session kind.
 * Identity is the kind plus the creation time copied from the session at construction.
 * Form15SessionProvider gathers these objects into one list per kind.
 */
using System;
using System.Collections.Generic;

using SELDAVEX.Common.DatabaseInterface;
using System.Drawing;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using PdfSharp.Drawing;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.PdfForms
{
    public class Form15Session : IEquatable<Form15Session>
    {
        internal readonly SessionType Type;
        public Form15Session(
            ISession session,
            Action<Graphics, RectangleF, ISession, bool, float> paint,
            Action<XGraphics, RectangleF, ISession, bool, float> paintX,
            Func<ISession, bool, List<string>> getData,
            SessionType type)
        {
            Type = type;
            Session = session;
            Paint = paint;
            PaintX = paintX;
            GetData = getData;
            // The creation date is read once here, so Equals and ToString use this copy. A null
            // session throws NullReferenceException.
            CreatedDateTime = session.CreateDate;
        }
        /// <summary>
        /// Two entries are equal when their kind and creation time match. The session object and
        /// the delegates are not compared.
        /// </summary>
        public bool Equals(Form15Session other)
        {
            if (other == null)
            {
                return false;
            }

            return Type == other.Type && CreatedDateTime == other.CreatedDateTime;
        }
        /// <summary>
        /// Seconds are dropped, so two sessions created within the same minute print the same text
        /// even though Equals can tell them apart.
        /// </summary>
        public override string ToString()
        {
            return CreatedDateTime.ToString("yyyy-MM-dd HH:mm");
        }

        public DateTime CreatedDateTime { get; }
        public ISession Session { get; }

        /// <summary>
        /// Delegate containing the static function to paint the specific session
        /// <para>Same functionality is implemented to paint for local screen and paint to PdfSharp</para>
        /// </summary>
        public Action<Graphics, RectangleF, ISession, bool, float> Paint { get; }
        public Action<XGraphics, RectangleF, ISession, bool, float> PaintX { get; }
        public Func<ISession, bool, List<string>> GetData { get; }

        /// <summary>
        /// Form15SessionProvider fills Imp from the Module_2 module, and Tone and Speech from the
        /// Module_1 module.
        /// </summary>
        public enum SessionType
        {
            Imp = 0,
            Tone = 1,
            Speech = 2,
        }
    }
}
