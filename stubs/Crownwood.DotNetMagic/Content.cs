// Stand-in for Crownwood.DotNetMagic (the DotNetMagic docking library, no package registry serves
// it): a control docked by a docking manager.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Docking
{
    /// <summary>
    /// A control a docking manager docks: its title and image, where it is docked and the size it
    /// is docked with (the height of a top or bottom content, the width of a left or right one).
    /// </summary>
    public class Content
    {
        private Size displaySize;

        internal Content(DockingManager manager, Control control, string title, ImageList imageList, int imageIndex)
        {
            DockingManager = manager;
            Control = control;
            Title = title ?? control.Name;
            ImageList = imageList;
            ImageIndex = imageIndex;
            displaySize = control.Size;
        }

        public DockingManager DockingManager { get; }

        public Control Control { get; }

        public string Title { get; set; }

        public ImageList ImageList { get; }

        public int ImageIndex { get; }

        /// <summary>
        /// Whether the content shows a button to hide it.
        /// </summary>
        public bool HideButton { get; set; } = true;

        /// <summary>
        /// Where the content is docked; Floating until it is added with a state.
        /// </summary>
        public State State { get; internal set; } = State.Floating;

        /// <summary>
        /// The size the content is docked with.
        /// </summary>
        public Size DisplaySize
        {
            get { return displaySize; }
            set
            {
                displaySize = value;
                DockingManager.ApplySize(this);
            }
        }

        /// <summary>
        /// The size the content would float with.
        /// </summary>
        public Size FloatingSize { get; set; }
    }
}
