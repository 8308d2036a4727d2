/*
 * A list of Target objects whose ToString writes each target's text on its own line, ending in a
 * newline. An empty list gives an empty string.
 */
using System.Collections.Generic;

namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    internal class TargetList : List<Target>
    {
        public override string ToString()
        {
            var text = string.Empty;
            foreach (var target in this)
            {
                text += string.Format("{0}\n", target);
            }
            return text;
        }
    }
}
