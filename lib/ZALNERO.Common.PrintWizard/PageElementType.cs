namespace ZALNERO.Common.PrintWizard
{
    /// <summary>
    /// One type of a print element: its default look, or an action the wizard offers on it.
    /// </summary>
    public class PageElementType
    {
        public PageElementType(string name, string displayText, bool isDefault)
        {
            Name = name;
            DisplayText = displayText;
            IsDefault = isDefault;
        }

        /// <summary>An action type (not the element's default look).</summary>
        public PageElementType(string name, string displayText)
            : this(name, displayText, false)
        {
        }

        /// <summary>The name the element switches on.</summary>
        public string Name { get; }

        /// <summary>The text shown in the wizard's menu.</summary>
        public string DisplayText { get; }

        /// <summary>True for the element's default look, false for an action.</summary>
        public bool IsDefault { get; }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
