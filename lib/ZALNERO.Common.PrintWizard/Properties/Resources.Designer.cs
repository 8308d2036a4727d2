namespace ZALNERO.Common.PrintWizard.Properties
{
    /// <summary>
    /// The texts and images of the print wizard and the general print elements, read from
    /// ZALNERO.Common.PrintWizard.Properties.Resources.resources.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// The resource manager of these resources.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ZALNERO.Common.PrintWizard.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// The culture the resources are looked up for; null is the current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AddElement
        {
            get { return ResourceManager.GetString("AddElement", resourceCulture); }
        }

        public static string Alignment
        {
            get { return ResourceManager.GetString("Alignment", resourceCulture); }
        }

        public static string Border
        {
            get { return ResourceManager.GetString("Border", resourceCulture); }
        }

        public static string CultureName
        {
            get { return ResourceManager.GetString("CultureName", resourceCulture); }
        }

        public static string Delimiter
        {
            get { return ResourceManager.GetString("Delimiter", resourceCulture); }
        }

        public static string DeleteTemplate
        {
            get { return ResourceManager.GetString("DeleteTemplate", resourceCulture); }
        }

        public static string DisplayText
        {
            get { return ResourceManager.GetString("DisplayText", resourceCulture); }
        }

        public static string EnterSetup
        {
            get { return ResourceManager.GetString("EnterSetup", resourceCulture); }
        }

        public static string EnterText
        {
            get { return ResourceManager.GetString("EnterText", resourceCulture); }
        }

        public static string FileName
        {
            get { return ResourceManager.GetString("FileName", resourceCulture); }
        }

        public static string FitToSize
        {
            get { return ResourceManager.GetString("FitToSize", resourceCulture); }
        }

        public static string Folder
        {
            get { return ResourceManager.GetString("Folder", resourceCulture); }
        }

        public static string FontCaption
        {
            get { return ResourceManager.GetString("FontCaption", resourceCulture); }
        }

        public static string Format
        {
            get { return ResourceManager.GetString("Format", resourceCulture); }
        }

        public static string Modules
        {
            get { return ResourceManager.GetString("Modules", resourceCulture); }
        }

        public static string NewPage
        {
            get { return ResourceManager.GetString("NewPage", resourceCulture); }
        }

        public static string NewTemplate
        {
            get { return ResourceManager.GetString("NewTemplate", resourceCulture); }
        }

        public static string OpenAfterCreation
        {
            get { return ResourceManager.GetString("OpenAfterCreation", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PageOf {0} {1}.
        /// </summary>
        public static string PageOf
        {
            get { return ResourceManager.GetString("PageOf", resourceCulture); }
        }

        public static string PrintShowDatesFrom
        {
            get { return ResourceManager.GetString("PrintShowDatesFrom", resourceCulture); }
        }

        public static string PrintToFile
        {
            get { return ResourceManager.GetString("PrintToFile", resourceCulture); }
        }

        public static string PrintToPdfFile
        {
            get { return ResourceManager.GetString("PrintToPdfFile", resourceCulture); }
        }

        public static string PrintWizard
        {
            get { return ResourceManager.GetString("PrintWizard", resourceCulture); }
        }

        public static string RemoveElement
        {
            get { return ResourceManager.GetString("RemoveElement", resourceCulture); }
        }

        public static string Rotate
        {
            get { return ResourceManager.GetString("Rotate", resourceCulture); }
        }

        public static string RoundedCorners
        {
            get { return ResourceManager.GetString("RoundedCorners", resourceCulture); }
        }

        public static string SessionDate
        {
            get { return ResourceManager.GetString("SessionDate", resourceCulture); }
        }

        public static string Template
        {
            get { return ResourceManager.GetString("Template", resourceCulture); }
        }

        public static string Text
        {
            get { return ResourceManager.GetString("Text", resourceCulture); }
        }

        public static string TextWrap
        {
            get { return ResourceManager.GetString("TextWrap", resourceCulture); }
        }

        public static string UseCurrentCulture
        {
            get { return ResourceManager.GetString("UseCurrentCulture", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap PrintToPdf
        {
            get
            {
                object obj = ResourceManager.GetObject("PrintToPdf", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }

        public static global::System.Drawing.Bitmap PrintToPrinter
        {
            get
            {
                object obj = ResourceManager.GetObject("PrintToPrinter", resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }
    }
}
