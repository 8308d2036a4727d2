// Stand-in for Crownwood.DotNetMagic.Docking.DockingManager (the DotNetMagic docking library, no
// package registry serves it): docks controls along the edges of a container, keeps the layout as
// a configuration (titles, dock edges and sizes) that can be saved and applied again, and offers a
// context menu with which a content is hidden. A docked content has a resize bar on its inner side.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Docking
{
    /// <summary>
    /// Docks contents (controls) along the edges of its container.
    /// </summary>
    public class DockingManager
    {
        private const string HideText = "Hide";
        private const string CloseText = "Close";
        private const int ResizeBarSize = 5;
        private readonly Dictionary<Content, Splitter> resizeBars = new Dictionary<Content, Splitter>();

        public DockingManager(Control container, VisualStyle visualStyle)
        {
            Container = container;
            Style = visualStyle;
            Contents = new ContentCollection(this);
            container.MouseUp += OnContainerMouseUp;
        }

        /// <summary>
        /// Raised before the context menu of the contents is shown; cancelling it shows none.
        /// </summary>
        public event ContextMenuHandler ContextMenu;

        /// <summary>
        /// A content was hidden from the context menu.
        /// </summary>
        public event ContentHandler ContentHidden;

        public delegate void ContextMenuHandler(ContentCollection contents, ContextMenuStrip menu, CancelEventArgs e);

        public delegate void ContentHandler(Content content, EventArgs e);

        /// <summary>
        /// The control the contents are docked in.
        /// </summary>
        public Control Container { get; }

        public VisualStyle Style { get; }

        public ContentCollection Contents { get; }

        /// <summary>
        /// Whether the last content fills the space the others leave.
        /// </summary>
        public bool InsideFill { get; set; }

        public bool AllowFloating { get; set; }

        public bool AllowTabbed { get; set; }

        public bool AllowSideCaptions { get; set; }

        public bool FloatingInTaskBar { get; set; }

        /// <summary>
        /// Docks the content at the edge the state names, with its display size.
        /// </summary>
        public void AddContentWithState(Content content, State state)
        {
            content.State = state;
            Control control = content.Control;
            switch (state)
            {
                case State.DockTop:
                    control.Dock = DockStyle.Top;
                    break;
                case State.DockBottom:
                    control.Dock = DockStyle.Bottom;
                    break;
                case State.DockLeft:
                    control.Dock = DockStyle.Left;
                    break;
                case State.DockRight:
                    control.Dock = DockStyle.Right;
                    break;
                default:
                    control.Dock = DockStyle.None;
                    break;
            }
            if (!Container.Controls.Contains(control))
            {
                Container.Controls.Add(control);
                control.MouseUp += OnContainerMouseUp;
            }
            ApplySize(content);
            if (InsideFill && Contents.Count > 0 && Contents[Contents.Count - 1] == content)
            {
                control.Dock = DockStyle.Fill;
            }
            RemoveResizeBar(content);
            if (control.Dock != DockStyle.None && control.Dock != DockStyle.Fill)
            {
                // in front of the content, so it is docked on the content's inner side
                var bar = new Splitter { Dock = control.Dock, Size = new Size(ResizeBarSize, ResizeBarSize) };
                Container.Controls.Add(bar);
                Container.Controls.SetChildIndex(bar, Container.Controls.GetChildIndex(control));
                resizeBars[content] = bar;
            }
        }

        private void RemoveResizeBar(Content content)
        {
            if (resizeBars.TryGetValue(content, out Splitter bar))
            {
                Container.Controls.Remove(bar);
                bar.Dispose();
                resizeBars.Remove(content);
            }
        }

        internal void ApplySize(Content content)
        {
            Control control = content.Control;
            switch (content.State)
            {
                case State.DockTop:
                case State.DockBottom:
                    control.Height = content.DisplaySize.Height;
                    break;
                case State.DockLeft:
                case State.DockRight:
                    control.Width = content.DisplaySize.Width;
                    break;
            }
        }

        internal void Undock(Content content)
        {
            content.Control.MouseUp -= OnContainerMouseUp;
            RemoveResizeBar(content);
            Container.Controls.Remove(content.Control);
            content.State = State.Floating;
        }

        /// <summary>
        /// The layout: a Contents element with, for each content in order, its title, dock edge
        /// and display size.
        /// </summary>
        public byte[] SaveConfigToArray()
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new XmlTextWriter(stream, Encoding.UTF8))
                {
                    SaveConfigToXml(writer);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Writes the layout to the writer.
        /// </summary>
        public void SaveConfigToXml(XmlTextWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("Contents");
            foreach (Content content in Contents)
            {
                writer.WriteStartElement("Content");
                writer.WriteAttributeString("Title", content.Title ?? "");
                writer.WriteAttributeString("State", content.State.ToString());
                writer.WriteAttributeString("Width", XmlConvert.ToString(content.DisplaySize.Width));
                writer.WriteAttributeString("Height", XmlConvert.ToString(content.DisplaySize.Height));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
        }

        /// <summary>
        /// Applies a saved layout to the contents of the same titles; none for an empty layout.
        /// </summary>
        public void LoadConfigFromArray(byte[] config)
        {
            if (config == null || config.Length == 0)
            {
                return;
            }
            var document = new XmlDocument();
            using (var stream = new MemoryStream(config))
            {
                document.Load(stream);
            }
            foreach (XmlElement element in document.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                string title = element.GetAttribute("Title");
                Content content = Contents.FirstOrDefault(c => c.Title == title);
                if (content == null)
                {
                    continue;
                }
                State state = (State)Enum.Parse(typeof(State), element.GetAttribute("State"));
                content.DisplaySize = new Size(XmlConvert.ToInt32(element.GetAttribute("Width")), XmlConvert.ToInt32(element.GetAttribute("Height")));
                AddContentWithState(content, state);
            }
        }

        private void OnContainerMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            Content content = Contents.FirstOrDefault(c => c.Control == sender);
            var menu = new ContextMenuStrip();
            var hide = new ToolStripMenuItem(HideText) { Enabled = content != null && content.HideButton };
            hide.Click += (s, args) =>
            {
                ContentHidden?.Invoke(content, EventArgs.Empty);
                Contents.Remove(content);
            };
            menu.Items.Add(hide);
            menu.Items.Add(new ToolStripMenuItem(CloseText));
            var cancel = new CancelEventArgs();
            ContextMenu?.Invoke(Contents, menu, cancel);
            if (!cancel.Cancel)
            {
                menu.Show((Control)sender, e.Location);
            }
        }
    }
}
