using System.Collections.Generic;

namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    /// <summary>
    /// ToString puts each target on its own line, ending with a trailing newline.
    /// </summary>
    internal class TargetList : List<Target>
    {
        public override string ToString()
        {
            var list = string.Empty;
            foreach (var target in this)
            {
                list += string.Format("{0}\n", target);
            }
            return list;
        }
    }
}
