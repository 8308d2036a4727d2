using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZALNERO.Common.UI
{
    /// <summary>
    /// Gives each menu item of a form a "Reference" property: the menu item that stands for it
    /// (usually the item itself), set by the designer code with <see cref="SetReference"/>.
    /// </summary>
    [ProvideProperty("Reference", typeof(ToolStripMenuItem))]
    public class MenuStripExtender : Component, IExtenderProvider
    {
        private readonly Dictionary<ToolStripMenuItem, ToolStripMenuItem> references = new Dictionary<ToolStripMenuItem, ToolStripMenuItem>();

        public MenuStripExtender()
        {
        }

        public MenuStripExtender(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// Menu items get the property.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is ToolStripMenuItem;
        }

        /// <summary>
        /// The menu item set for <paramref name="item"/>; null when none is set.
        /// </summary>
        public ToolStripMenuItem GetReference(ToolStripMenuItem item)
        {
            return item != null && references.TryGetValue(item, out ToolStripMenuItem reference) ? reference : null;
        }

        /// <summary>
        /// Sets the menu item standing for <paramref name="item"/>; null removes it.
        /// </summary>
        public void SetReference(ToolStripMenuItem item, ToolStripMenuItem reference)
        {
            if (item == null)
            {
                return;
            }

            if (reference == null)
            {
                references.Remove(item);
            }
            else
            {
                references[item] = reference;
            }
        }
    }
}
