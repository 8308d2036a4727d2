/*
 * Lets the user edit a list of print templates held as the combo box's items, and writes them only
 * when the window closes with OK: the ids gathered in deletedIds are deleted first, then every
 * template still in the box is saved through the wizard. The left list offers the catalog's
 * element types, and adding one places a new element at the margin of the shown page. The nested
 * PageView draws the current page at a fixed zoom, keeps one live printable per template element,
 * and turns mouse drags into changes to that element's Bounds in 1/100 inch. ShowTemplate and
 * ShowPage keep the page number, the page label and the view in step whenever the template or page
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.Common.PrintWizard.Properties;
using ZALNERO.Common.UI;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// The print wizard's window: choose a template, make or delete templates, and lay out a
    /// template's pages (add elements, drag to move, drag the lower right corner to resize,
    /// right-click for the element's actions). OK stores the templates and chooses the shown one.
    /// </summary>
    public class PrintWizardForm : GradientForm
    {
        private readonly PrintWizard wizard;
        private readonly PrintElementCatalog catalog;
        /// <summary>
        /// Ids of templates removed in this window; their files are deleted only in OnFormClosed on
        /// OK, so after Cancel a removed template's file is still there.
        /// </summary>
        private readonly List<string> deletedIds = new List<string>();
        private readonly System.Windows.Forms.ComboBox templateBox;
        private readonly System.Windows.Forms.TextBox nameBox;
        private readonly System.Windows.Forms.ListBox elementList;
        private readonly System.Windows.Forms.Label pageLabel;
        private readonly PageView pageView;
        /// <summary>
        /// The 1-based page being shown and edited; AddElement puts new elements on it.
        /// </summary>
        private int page = 1;

        public PrintWizardForm(PrintWizard wizard, PrintElementCatalog catalog, string templateId)
        {
            this.wizard = wizard;
            this.catalog = catalog;
            Text = Resources.PrintWizard;
            Size = new Size(1000, 800);
            StartPosition = FormStartPosition.CenterParent;

            templateBox = new System.Windows.Forms.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250, DisplayMember = "Name" };
            nameBox = new System.Windows.Forms.TextBox { Width = 200 };
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, BackColor = Color.Transparent };
            top.Controls.Add(new System.Windows.Forms.Label { Text = Resources.Template, AutoSize = true, Anchor = AnchorStyles.Left });
            top.Controls.Add(templateBox);
            top.Controls.Add(nameBox);
            // A new template gets a fresh Guid as its id and the resource text as its first name;
            // it exists only in the combo box until OK saves it.
            top.Controls.Add(MakeButton(Resources.NewTemplate, (sender, e) => AddTemplate(new PrintTemplate(Guid.NewGuid().ToString(), Resources.NewTemplate))));
            top.Controls.Add(MakeButton(Resources.DeleteTemplate, (sender, e) => DeleteTemplate()));
            top.Controls.Add(MakeButton("<", (sender, e) => ShowPage(page - 1)));
            pageLabel = new System.Windows.Forms.Label { AutoSize = true, Anchor = AnchorStyles.Left };
            top.Controls.Add(pageLabel);
            top.Controls.Add(MakeButton(">", (sender, e) => ShowPage(page + 1)));
            // Moves to one past the last page that holds an element; an empty page counts in
            // PageCount only once an element is placed on it.
            top.Controls.Add(MakeButton(Resources.NewPage, (sender, e) => ShowPage(Current.PageCount + 1)));

            elementList = new System.Windows.Forms.ListBox { Dock = DockStyle.Fill, DisplayMember = "Value" };
            // General types come first, then Session types; each printable is created only to read
            // its display name and is then disposed, and a type whose Create returns null is not
            // listed.
            foreach (Type type in catalog.GetPrintables(Category.General).Concat(catalog.GetPrintables(Category.Session)))
            {
                IPrintable printable = catalog.Create(type.FullName, true);
                if (printable != null)
                {
                    // The key is the full type name that AddElement stores as TypeName;
                    // DisplayMember "Value" makes the list show the display name.
                    elementList.Items.Add(new KeyValuePair<string, string>(type.FullName, printable.PrintDisplayName));
                    (printable as IDisposable)?.Dispose();
                }
            }

            elementList.DoubleClick += (sender, e) => AddElement();
            var left = new System.Windows.Forms.Panel { Dock = DockStyle.Left, Width = 200, BackColor = Color.Transparent };
            left.Controls.Add(elementList);
            left.Controls.Add(MakeButton(Resources.AddElement, (sender, e) => AddElement(), DockStyle.Bottom));

            pageView = new PageView(catalog);
            var scroller = new System.Windows.Forms.Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.DarkGray };
            scroller.Controls.Add(pageView);

            var okButton = new System.Windows.Forms.Button { Text = ZALNERO.Common.UI.Properties.Resources.Ok, DialogResult = DialogResult.OK };
            var cancelButton = new System.Windows.Forms.Button { Text = ZALNERO.Common.UI.Properties.Resources.Cancel, DialogResult = DialogResult.Cancel };
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, BackColor = Color.Transparent };
            bottom.Controls.Add(cancelButton);
            bottom.Controls.Add(okButton);
            CancelButton = cancelButton;

            // The Fill panel is added first so the docked top, bottom and left panels are laid out
            // before it, and it takes only the room they leave.
            Controls.Add(scroller);
            Controls.Add(left);
            Controls.Add(top);
            Controls.Add(bottom);

            foreach (PrintTemplate template in wizard.Templates)
            {
                templateBox.Items.Add(template);
            }

            // When the given id has no stored template, LoadTemplate builds the default layout
            // under that id; adding it to the box means it is saved on OK.
            PrintTemplate current = templateBox.Items.Cast<PrintTemplate>().FirstOrDefault(template => template.Id == templateId);
            if (current == null && !string.IsNullOrEmpty(templateId))
            {
                current = wizard.LoadTemplate(templateId, catalog);
                templateBox.Items.Add(current);
            }

            // Setting SelectedItem below raises this event and so calls ShowTemplate; the explicit
            // call at the end still covers an empty box, where no selection change happens.
            templateBox.SelectedIndexChanged += (sender, e) => ShowTemplate();
            nameBox.TextChanged += (sender, e) =>
            {
                // ShowTemplate writes nameBox.Text, which raises this event; the inequality check
                // makes that a no-op.
                if (Current != null && Current.Name != nameBox.Text)
                {
                    Current.Name = nameBox.Text;
                    // Putting the item back at its own index makes the combo box re-read the Name
                    // shown for it.
                    templateBox.Items[templateBox.SelectedIndex] = Current;
                }
            };
            templateBox.SelectedItem = current;
            // Falls back to the first template when the id matched nothing, for example an empty
            // id with no default added.
            if (templateBox.SelectedIndex < 0 && templateBox.Items.Count > 0)
            {
                templateBox.SelectedIndex = 0;
            }

            ShowTemplate();
        }

        /// <summary>The id of the template shown when the window closed; empty without one.</summary>
        public string TemplateId
        {
            // PrintWizard.Print reads this after an OK close and keeps it as the id to print with.
            get { return Current?.Id ?? string.Empty; }
        }

        private PrintTemplate Current
        {
            get { return templateBox.SelectedItem as PrintTemplate; }
        }

        /// <summary>
        /// Only OK writes to disk; on Cancel the edited template objects are dropped, and since
        /// Templates reads the files again on each access, the edits do not come back.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                foreach (string id in deletedIds)
                {
                    wizard.DeleteTemplate(id);
                }

                foreach (PrintTemplate template in templateBox.Items)
                {
                    wizard.SaveTemplate(template);
                }
            }

            // Passing null makes PageView dispose every printable it created for the last
            // template.
            pageView.Show(null, 1);
            base.OnFormClosed(e);
        }

        private static System.Windows.Forms.Button MakeButton(string text, EventHandler click, DockStyle dock = DockStyle.None)
        {
            var button = new System.Windows.Forms.Button { Text = text, AutoSize = true, Dock = dock };
            button.Click += click;
            return button;
        }

        private void AddTemplate(PrintTemplate template)
        {
            templateBox.Items.Add(template);
            templateBox.SelectedItem = template;
        }

        private void DeleteTemplate()
        {
            if (Current == null)
            {
                return;
            }

            deletedIds.Add(Current.Id);
            templateBox.Items.Remove(Current);
            // Selects the last remaining template, or index -1 when none are left; ShowTemplate
            // then refreshes the name, label and view for that choice.
            templateBox.SelectedIndex = templateBox.Items.Count - 1;
            ShowTemplate();
        }

        private void AddElement()
        {
            // Needs a shown template and a chosen list entry; the pattern match also rejects a
            // null selection.
            if (Current == null || !(elementList.SelectedItem is KeyValuePair<string, string> choice))
            {
                return;
            }

            var element = new PrintTemplateElement
            {
                TypeName = choice.Key,
                Page = page,
                Bounds = new Rectangle(PrintTemplate.Margin, PrintTemplate.Margin, 300, 150),
            };
            Current.Elements.Add(element);
            // Showing the same template keeps the existing printables and creates one only for
            // this new element.
            pageView.Show(Current, page);
        }

        private void ShowTemplate()
        {
            nameBox.Text = Current?.Name ?? string.Empty;
            // Resets to page 1 for the new template; ShowPage then updates the label as well as
            // the view.
            page = 1;
            pageView.Show(Current, page);
            ShowPage(1);
        }

        private void ShowPage(int number)
        {
            // The shown total grows to include the requested page. Example: PageCount 2 and number
            // 0 gives last 2 and page 1; number 3 gives last 3 and page 3, labelled as 3 of 3.
            // With no template it is always page 1 of 1.
            int last = Current == null ? 1 : Math.Max(Current.PageCount, number);
            page = Math.Max(1, Math.Min(number, last));
            pageLabel.Text = string.Format(Resources.PageOf, page, last);
            pageView.Show(Current, page);
        }

        /// <summary>
        /// One page of a template with its elements drawn in design mode, edited with the mouse.
        /// </summary>
        private class PageView : Control
        {
            /// <summary>
            /// The page is drawn at 75% of its printed size.
            /// </summary>
            private const float Zoom = 0.75f;
            /// <summary>
            /// Side of the resize square at an element's lower right corner, in 1/100 inch; twice
            /// this is also the smallest width and height a resize allows.
            /// </summary>
            private const int Grip = 12;

            private readonly PrintElementCatalog catalog;
            /// <summary>
            /// Keyed by the template element object itself; entries last across page changes and
            /// are cleared only when another template is shown.
            /// </summary>
            private readonly Dictionary<PrintTemplateElement, PageElement> elements = new Dictionary<PrintTemplateElement, PageElement>();
            private PrintTemplate template;
            private int page;
            private PageElement selected;
            private Point dragStart;
            private Rectangle boundsAtDragStart;
            private bool resizing;
            private bool dragging;

            public PageView(PrintElementCatalog catalog)
            {
                this.catalog = catalog;
                DoubleBuffered = true;
                BackColor = Color.White;
                Location = new Point(10, 10);
                using (Graphics graphics = CreateGraphics())
                {
                    // Converts 1/100 inch to pixels through zoom and screen DPI. At 96 DPI: 827 ×
                    // 0.75 × 0.96 gives 595 px wide, and 1169 gives 841 px high.
                    Size = new Size((int)(PrintTemplate.PageSize.Width * Zoom * graphics.DpiX / 100f), (int)(PrintTemplate.PageSize.Height * Zoom * graphics.DpiY / 100f));
                }
            }

            public void Show(PrintTemplate shownTemplate, int shownPage)
            {
                // A different template, compared by reference, disposes every printable of the old
                // one before new ones are made.
                if (shownTemplate != template)
                {
                    foreach (PageElement element in elements.Values)
                    {
                        (element.Printable as IDisposable)?.Dispose();
                    }

                    elements.Clear();
                }

                template = shownTemplate;
                page = shownPage;
                selected = null;
                foreach (PrintTemplateElement templateElement in template?.Elements ?? new List<PrintTemplateElement>())
                {
                    if (!elements.ContainsKey(templateElement))
                    {
                        IPrintable printable = catalog.Create(templateElement.TypeName, false);
                        if (printable != null)
                        {
                            // Stored settings replace the printable's own only when the element
                            // has some; a new element keeps the printable's defaults.
                            printable.PrintSettings = string.IsNullOrEmpty(templateElement.Settings) ? printable.PrintSettings : templateElement.Settings;
                            elements.Add(templateElement, new PageElement(printable, templateElement));
                        }
                    }
                }

                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Graphics graphics = e.Graphics;
                graphics.PageUnit = GraphicsUnit.Pixel;
                // After this transform the drawing code works in 1/100 inch, the same units as
                // Bounds; ToPage does the reverse for mouse points.
                graphics.ScaleTransform(Zoom * graphics.DpiX / 100f, Zoom * graphics.DpiY / 100f);
                foreach (PageElement element in OnPage())
                {
                    PrintPages.DrawElement(graphics, element, PrintMode.Design);
                    // A pen of width 0 draws one pixel wide whatever the scale; elements are drawn
                    // in list order, so later ones cover earlier ones.
                    using (var pen = new Pen(element == selected ? Color.Blue : Color.LightGray, 0) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
                    {
                        Rectangle bounds = element.TemplateElement.Bounds;
                        graphics.DrawRectangle(pen, bounds);
                        if (element == selected)
                        {
                            graphics.FillRectangle(Brushes.Blue, bounds.Right - Grip, bounds.Bottom - Grip, Grip, Grip);
                        }
                    }
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Point point = ToPage(e.Location);
                // LastOrDefault picks the element drawn last, that is the topmost one under the
                // point; clicking empty space clears the selection.
                selected = OnPage().LastOrDefault(element => element.TemplateElement.Bounds.Contains(point));
                Invalidate();
                if (selected == null)
                {
                    return;
                }

                if (e.Button == MouseButtons.Right)
                {
                    ShowMenu(e.Location);
                    return;
                }

                Rectangle bounds = selected.TemplateElement.Bounds;
                dragging = true;
                dragStart = point;
                boundsAtDragStart = bounds;
                // Resizing starts only inside the grip square. Example: bounds 50, 50, 300, 150
                // give a grip zone of X ≥ 338 and Y ≥ 188.
                resizing = point.X >= bounds.Right - Grip && point.Y >= bounds.Bottom - Grip;
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (!dragging || selected == null)
                {
                    return;
                }

                Point point = ToPage(e.Location);
                // Offsets are taken from the drag start and applied to the bounds saved then, so
                // rounding does not build up over many moves.
                int dx = point.X - dragStart.X;
                int dy = point.Y - dragStart.Y;
                Rectangle bounds = boundsAtDragStart;
                if (resizing)
                {
                    // Resizing has a lower limit only; it is not held within the page.
                    bounds.Width = Math.Max(2 * Grip, bounds.Width + dx);
                    bounds.Height = Math.Max(2 * Grip, bounds.Height + dy);
                }
                else
                {
                    // Moving keeps the whole element on the page: with width 300, X stays between
                    // 0 and 527. The limit is the page edge, not the Margin.
                    bounds.X = Math.Max(0, Math.Min(PrintTemplate.PageSize.Width - bounds.Width, bounds.X + dx));
                    bounds.Y = Math.Max(0, Math.Min(PrintTemplate.PageSize.Height - bounds.Height, bounds.Y + dy));
                }

                selected.TemplateElement.Bounds = bounds;
                Invalidate();
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                dragging = false;
            }

            private IEnumerable<PageElement> OnPage()
            {
                return template == null
                    ? Enumerable.Empty<PageElement>()
                    : template.Elements.Where(element => element.Page == page && elements.ContainsKey(element)).Select(element => elements[element]);
            }

            private Point ToPage(Point location)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    // The inverse of the scale in OnPaint: at 96 DPI, 72 pixels × 100 / (96 ×
                    // 0.75) gives 100, one inch.
                    return new Point((int)(location.X * 100f / (graphics.DpiX * Zoom)), (int)(location.Y * 100f / (graphics.DpiY * Zoom)));
                }
            }

            private void ShowMenu(Point location)
            {
                // Held in a local so the menu actions still act on this element after the
                // selection changes.
                PageElement element = selected;
                var menu = new ContextMenuStrip();
                // One entry for each non-default print type; choosing one copies the printable's
                // new settings into the template element, so the choice is saved with the
                // template.
                foreach (PageElementType type in element.Printable.GetPrintTypes.Where(type => !type.IsDefault))
                {
                    menu.Items.Add(type.DisplayText, null, (sender, e) =>
                    {
                        element.Printable.PrintType = type;
                        element.TemplateElement.Settings = element.Printable.PrintSettings;
                        Invalidate();
                    });
                }

                menu.Items.Add(Resources.RemoveElement, null, (sender, e) =>
                {
                    // Removes the element from the template and from the view's map, then disposes
                    // its printable.
                    template.Elements.Remove(element.TemplateElement);
                    elements.Remove(element.TemplateElement);
                    (element.Printable as IDisposable)?.Dispose();
                    selected = null;
                    Invalidate();
                });
                menu.Show(this, location);
            }
        }
    }
}
