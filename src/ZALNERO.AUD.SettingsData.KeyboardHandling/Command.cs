/*
 * Holds a command id and a list of iterator command ids, either read from an XML element or passed
 * in directly. AddIterator and RemoveIterator change the list and raise IteratorAdded or
 * IteratorRemoved only when the list actually changes. GetNextIterator walks the list cyclically,
 * optionally restricted to ids that also appear in a second collection.
 */
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.Common.XmlTools;

using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZALNERO.AUD.SettingsData.KeyboardHandling
{
    public class Command
    {
        private readonly CommandIds id;

        /// <summary>
        /// Sorted ascending when built, but AddIterator appends to the end, so later additions
        /// follow the initial sorted entries.
        /// </summary>
        private IList<CommandIds> iterators;

        public event IteratorChagnedDelegate IteratorAdded;

        public event IteratorChagnedDelegate IteratorRemoved;

        public Command(XmlElement root)
        {
            // Enum.Parse throws if the id attribute is empty or names no CommandIds member.
            this.id = (CommandIds)System.Enum.Parse(typeof(CommandIds), root.GetAttribute("id"));
            // Each child Iterator element's inner text is parsed the same way, then sorted by enum
            // value.
            this.iterators = XmlHelper.SelectNodes(root, "Iterator")
                .Cast<XmlElement>()
                .Select(xmlElement => (CommandIds)System.Enum.Parse(typeof(CommandIds), xmlElement.InnerText))
                .OrderBy(n => n)
                .ToList();
        }

        public Command(CommandIds id)
            : this(id, null)
        {
        }
        public Command(CommandIds id, IEnumerable<CommandIds> iterators)
        {
            this.id = id;
            // A null sequence yields an empty, modifiable list, so Add and Remove never see null.
            this.iterators = iterators == null ? new List<CommandIds>() : iterators.OrderBy(n => n).ToList();
        }       

        public CommandIds Id
        {
            get
            {
                return this.id;
            }
        }

        public IEnumerable<CommandIds> Iterators
        {
            get
            {
                return this.iterators;
            }
        }

        public void AddIterator(CommandIds commandId)
        {
            // A duplicate is ignored and no event fires.
            if (this.iterators.Contains(commandId))
                return;
            this.iterators.Add(commandId);
            if (this.IteratorAdded != null)
                this.IteratorAdded(commandId);
        }

        public void RemoveIterator(CommandIds commandId)
        {
            if (!this.iterators.Contains(commandId))
                return;
            this.iterators.Remove(commandId);
            if (this.IteratorRemoved != null)
                this.IteratorRemoved(commandId);
        }

        #region "Iterators traversing methods"
        
        /// <summary>
        /// Cyclic step: with [A, B, C], A gives B, C wraps to A, and an id not in the list also
        /// gives A. An empty list returns 0, the default CommandIds value.
        /// </summary>
        public CommandIds GetNextIterator(CommandIds commandId)
        {
            if (this.iterators.Count == 0)
            {
                return 0;
            }
            int index = this.iterators.IndexOf(commandId);
            if (index != -1 && index != this.iterators.Count - 1)
            {
                return this.iterators[index + 1];
            }
            return this.iterators[0];
        }

        public CommandIds GetNextIterator(CommandIds commandId, IEnumerable<CommandIds> availebelTypes)
        {
            // Intersect keeps this list's order and drops duplicates, so the cycle runs only over
            // iterators also present in availebelTypes.
            IList<CommandIds> intersect = this.iterators.Intersect(availebelTypes).ToList();
            if (intersect.Count == 0)
            {
                return 0;
            }
            int index = intersect.IndexOf(commandId);
            if (index != -1 && index != intersect.Count - 1)
            {
                return intersect[index + 1];
            }
            return intersect[0];
        }        
        
        #endregion
    }
}
