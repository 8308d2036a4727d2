/*
 * Signature of ITesterManager.AvailebelTesterChanged; listeners receive the examiners as a
 * sequence.
 */
using System.Collections.Generic;

namespace SELDAVEX.Common.DatabaseInterface
{
    public delegate void AvailableTesterChangedDelegate(IEnumerable<ITester> availableTesters);
}
