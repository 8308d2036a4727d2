// Stand-in for Crownwood.DotNetMagic (the DotNetMagic docking library, no package registry serves
// it): the contents of a docking manager.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Docking
{
    /// <summary>
    /// The contents of a docking manager, in the order they were added. Removing a content takes
    /// its control out of the container.
    /// </summary>
    public class ContentCollection : IEnumerable<Content>
    {
        private readonly List<Content> contents = new List<Content>();
        private readonly DockingManager manager;

        internal ContentCollection(DockingManager manager)
        {
            this.manager = manager;
        }

        public int Count
        {
            get { return contents.Count; }
        }

        public Content this[int index]
        {
            get { return contents[index]; }
        }

        /// <summary>
        /// A new content for the control, titled by the control's name; not docked until added
        /// with a state.
        /// </summary>
        public Content Add(Control control)
        {
            return Add(control, control.Name, null, -1);
        }

        /// <summary>
        /// A new content for the control with the title and image; not docked until added with a
        /// state.
        /// </summary>
        public Content Add(Control control, string title, ImageList imageList, int imageIndex)
        {
            var content = new Content(manager, control, title, imageList, imageIndex);
            contents.Add(content);
            return content;
        }

        public bool Remove(Content content)
        {
            if (!contents.Remove(content))
            {
                return false;
            }
            manager.Undock(content);
            return true;
        }

        public void Clear()
        {
            foreach (Content content in contents.ToArray())
            {
                Remove(content);
            }
        }

        public IEnumerator<Content> GetEnumerator()
        {
            return contents.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
