/*
 * Keeps an ordered, in-memory list of combined protocols that is filled from a load/save strategy,
 * edited locally, and written back only on Save. Protocols that are removed or replaced are parked
 * in a second list so that storage is untouched until Save, which deletes them first, then saves
 * each entry not yet flagged OnHardware, then rewrites the order if membership or order changed.
 * Load discards all pending edits. Name lookups build a probe CombinedProtocol from the name and
 * rely on its equality.
 */
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    internal class CombinedProtocolList : ICombinedProtocolList
    {
        private readonly IHardwareProtocolLoadSave loadSaveStrategy;
        private readonly List<ICombinedProtocol> protocols = new List<ICombinedProtocol>();
        private readonly List<ICombinedProtocol> removedProtocols = new List<ICombinedProtocol>();
        /// <summary>
        /// Set by adds, removals and swaps, and passed by ref to SaveCombinedProtocol so the
        /// strategy can also request that the list be rewritten.
        /// </summary>
        private bool listChanged;

        public CombinedProtocolList(IHardwareProtocolLoadSave loadSaveStrategy)
        {
            this.loadSaveStrategy = loadSaveStrategy;
        }

        public int Count => protocols.Count;

        public void Load()
        {
            // Reloading drops pending removals and the changed flag, so unsaved edits are lost.
            protocols.Clear();
            foreach (var p in loadSaveStrategy.LoadList()) protocols.Add(p);
            listChanged = false;
            removedProtocols.Clear();
        }

        public bool Contains(string name)
        {
            return protocols.Contains(new CombinedProtocol(name));
        }

        public ICombinedProtocol NewCombinedProtocol(string name)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// An unknown name is appended and marks the list changed; a known name is replaced in
        /// place, which keeps the order and so leaves the flag alone.
        /// </summary>
        public ICombinedProtocol NewCombinedProtocol(string name, ModuleId module)
        {
            var combinedProtocol = new CombinedProtocol(name);
            var idx = protocols.IndexOf(combinedProtocol);
            if (idx == -1)
            {
                protocols.Add(combinedProtocol);
                listChanged = true;
            }
            else
            {
                // The displaced instance is queued so Save deletes it from storage before the new
                // one is saved.
                removedProtocols.Add(protocols[idx]);
                protocols[idx] = combinedProtocol;
            }

            return combinedProtocol;
        }


        public void RemoveCombinedProtocol(int index)
        {
            // NOTE: We cannot remove the protocol here because this could cause inconcistencies in the combined protocol list versus combined protocol storage
            // The combined protocol shouldn't be removed until the user has saved the list
            // So we save it until the list is committed (on save)
            removedProtocols.Add(protocols[index]);
            protocols.RemoveAt(index);
            listChanged = true;
        }

        public void Swap(int combinedProtocol1Index, int combinedProtocol2Index)
        {
            // Equal indices return early, so a no-op swap does not force the list to be rewritten.
            if (combinedProtocol1Index == combinedProtocol2Index) return;

            var cp1 = protocols[combinedProtocol1Index];
            var cp2 = protocols[combinedProtocol2Index];
            protocols[combinedProtocol1Index] = cp2;
            protocols[combinedProtocol2Index] = cp1;
            listChanged = true;
        }

        public ICombinedProtocol this[int index] => protocols[index];

        /// <summary>
        /// If any strategy call throws, the pending removals and flag are kept because the clearing
        /// at the end is never reached.
        /// </summary>
        public void Save()
        {
            loadSaveStrategy.CheckFirmwareVersion();

            // First remove any deleted combined protocols
            loadSaveStrategy.RemoveCombinedProtocols(removedProtocols);

            // Then save all new combined protocols
            var combinedProtocols = new List<CombinedProtocol>();
            // Each element is cast to the concrete CombinedProtocol.
            foreach (CombinedProtocol combinedProtocol in protocols)
            {
                // Entries already on the hardware are still collected, so SaveList receives the
                // complete order.
                combinedProtocols.Add(combinedProtocol);
                if (combinedProtocol.OnHardware) continue;

                loadSaveStrategy.SaveCombinedProtocol(combinedProtocol, ref listChanged);
                combinedProtocol.OnHardware = true;
            }

            // Save the list (ie. order of the protocols)
            if (listChanged) loadSaveStrategy.SaveList(combinedProtocols);

            removedProtocols.Clear();
            listChanged = false;
        }

        public IEnumerable<ICombinedProtocol> Protocols => protocols;
    }
}
