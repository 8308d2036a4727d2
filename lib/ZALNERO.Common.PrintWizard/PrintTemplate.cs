using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// A print layout: elements placed on numbered pages. Stored as XML text:
    /// &lt;PrintTemplate Id="..." Name="..."&gt;&lt;Element Type="..." Page="1" X="" Y="" Width="" Height=""&gt;settings&lt;/Element&gt;...
    /// </summary>
    public class PrintTemplate
    {
        /// <summary>The page a template is laid out on: A4 portrait in 1/100 inch.</summary>
        public static readonly Size PageSize = new Size(827, 1169);

        /// <summary>The empty border round a page's elements, in 1/100 inch.</summary>
        public const int Margin = 50;

        /// <summary>The room between elements a default layout leaves, in 1/100 inch.</summary>
        public const int Gap = 20;

        public PrintTemplate(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; set; }

        public List<PrintTemplateElement> Elements { get; } = new List<PrintTemplateElement>();

        /// <summary>The number of pages: the last page an element is on, at least 1.</summary>
        public int PageCount
        {
            get { return Elements.Count == 0 ? 1 : Elements.Max(element => element.Page); }
        }

        /// <summary>
        /// The template read from its XML text.
        /// </summary>
        public static PrintTemplate Parse(string xml)
        {
            var document = new XmlDocument { XmlResolver = null };
            document.LoadXml(xml);
            XmlElement root = document.DocumentElement;
            var template = new PrintTemplate(root.GetAttribute("Id"), root.GetAttribute("Name"));
            foreach (XmlElement node in root.GetElementsByTagName("Element"))
            {
                template.Elements.Add(new PrintTemplateElement
                {
                    TypeName = node.GetAttribute("Type"),
                    Page = ReadNumber(node, "Page"),
                    Bounds = new Rectangle(ReadNumber(node, "X"), ReadNumber(node, "Y"), ReadNumber(node, "Width"), ReadNumber(node, "Height")),
                    Settings = node.InnerText,
                });
            }

            return template;
        }

        /// <summary>
        /// A layout of one element of each type: each type in <paramref name="fullWidthTypes"/>
        /// in a row of its own across the page, <paramref name="fullWidthHeight"/> high, then the
        /// others two to a row, <paramref name="cellHeight"/> high; a row that does not fit below
        /// the last one starts the next page.
        /// </summary>
        public static PrintTemplate CreateDefault(string id, IEnumerable<Type> fullWidthTypes, int fullWidthHeight, IEnumerable<Type> types, int cellHeight)
        {
            var template = new PrintTemplate(id, id);
            int width = PageSize.Width - 2 * Margin;
            int cellWidth = (width - Gap) / 2;
            int page = 1;
            int top = Margin;

            void AddRow(IEnumerable<Type> row, int columnWidth, int height)
            {
                if (top + height > PageSize.Height - Margin && top > Margin)
                {
                    page++;
                    top = Margin;
                }

                int left = Margin;
                foreach (Type type in row)
                {
                    template.Elements.Add(new PrintTemplateElement { TypeName = type.FullName, Page = page, Bounds = new Rectangle(left, top, columnWidth, height) });
                    left += columnWidth + Gap;
                }

                top += height + Gap;
            }

            foreach (Type type in fullWidthTypes)
            {
                AddRow(new[] { type }, width, fullWidthHeight);
            }

            List<Type> cells = types.ToList();
            for (int index = 0; index < cells.Count; index += 2)
            {
                AddRow(cells.Skip(index).Take(2), cellWidth, cellHeight);
            }

            return template;
        }

        /// <summary>
        /// The template as XML text.
        /// </summary>
        public string ToXml()
        {
            var document = new XmlDocument();
            XmlElement root = document.CreateElement("PrintTemplate");
            root.SetAttribute("Id", Id);
            root.SetAttribute("Name", Name ?? string.Empty);
            document.AppendChild(root);
            foreach (PrintTemplateElement element in Elements)
            {
                XmlElement node = document.CreateElement("Element");
                node.SetAttribute("Type", element.TypeName);
                node.SetAttribute("Page", element.Page.ToString(CultureInfo.InvariantCulture));
                node.SetAttribute("X", element.Bounds.X.ToString(CultureInfo.InvariantCulture));
                node.SetAttribute("Y", element.Bounds.Y.ToString(CultureInfo.InvariantCulture));
                node.SetAttribute("Width", element.Bounds.Width.ToString(CultureInfo.InvariantCulture));
                node.SetAttribute("Height", element.Bounds.Height.ToString(CultureInfo.InvariantCulture));
                node.InnerText = element.Settings ?? string.Empty;
                root.AppendChild(node);
            }

            return document.OuterXml;
        }

        private static int ReadNumber(XmlElement node, string name)
        {
            return int.TryParse(node.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : 0;
        }
    }
}
