/*
 * Rewrites a ReflexWeighting in place so that its Contra reflexes come first and its Ipsi reflexes
 * follow, each group in the order given by AscendingReflexSort.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    class AudiBaseCompatibilitySort
    {
        public static void SortContraAndIpsi(ReflexWeighting reflexes)
        {
            // Each group is copied into its own list before Clear, because Where is lazy and would
            // otherwise read the already emptied collection.
            List<Reflex> contra = new List<Reflex>(reflexes.Where(r => r.SignalOutput == Output.Contra));
            if (contra != null && contra.Count > 1)
            {
                contra.Sort(new AscendingReflexSort());
            }
            
            List<Reflex> ipsi = new List<Reflex>(reflexes.Where(r => r.SignalOutput == Output.Ipsi));
            if (ipsi != null && ipsi.Count > 1)
            {
                ipsi.Sort(new AscendingReflexSort());
            }

            // Only Contra and Ipsi reflexes are added back, so entries with any other SignalOutput
            // leave the collection here.
            reflexes.Clear();
            if (contra != null)
            {
                reflexes.AddRange(contra);
            }
            if (ipsi != null)
            {
                reflexes.AddRange(ipsi);
            }
        }
    }
}
