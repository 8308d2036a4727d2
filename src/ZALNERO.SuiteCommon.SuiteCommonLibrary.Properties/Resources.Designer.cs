using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ZALNERO.SuiteCommon.SuiteCommonLibrary.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static Bitmap GetBitmap(string name) => (Bitmap)ResourceManager.GetObject(name, resourceCulture);

        private static string GetText(string name) => ResourceManager.GetString(name, resourceCulture);

        public static Bitmap cross => GetBitmap("cross");
        public static Bitmap DownArrow => GetBitmap("DownArrow");
        public static string HardwareId_AA1200 => GetText("HardwareId_AA1200");
        public static string HardwareId_AA222 => GetText("HardwareId_AA222");
        public static string HardwareId_AA222v2 => GetText("HardwareId_AA222v2");
        public static string HardwareId_AC33 => GetText("HardwareId_AC33");
        public static string HardwareId_AC40 => GetText("HardwareId_AC40");
        public static string HardwareId_AC40v2 => GetText("HardwareId_AC40v2");
        public static string HardwareId_AD226 => GetText("HardwareId_AD226");
        public static string HardwareId_AD226v2 => GetText("HardwareId_AD226v2");
        public static string HardwareId_AD229 => GetText("HardwareId_AD229");
        public static string HardwareId_AD528 => GetText("HardwareId_AD528");
        public static string HardwareId_AD629v2 => GetText("HardwareId_AD629v2");
        public static string HardwareId_Affinity => GetText("HardwareId_Affinity");
        public static string HardwareId_AS216 => GetText("HardwareId_AS216");
        public static string HardwareId_AS608e => GetText("HardwareId_AS608e");
        public static string HardwareId_AT235 => GetText("HardwareId_AT235");
        public static string HardwareId_AT235v3 => GetText("HardwareId_AT235v3");
        public static string HardwareId_AudSimulator => GetText("HardwareId_AudSimulator");
        public static string HardwareId_Eagle => GetText("HardwareId_Eagle");
        public static string HardwareId_Equinox => GetText("HardwareId_Equinox");
        public static string HardwareId_HitSimulator => GetText("HardwareId_HitSimulator");
        public static string HardwareId_ImpSimulator => GetText("HardwareId_ImpSimulator");
        public static string HardwareId_Magnum => GetText("HardwareId_Magnum");
        public static string HardwareId_MT10 => GetText("HardwareId_MT10");
        public static string HardwareId_MT10v2 => GetText("HardwareId_MT10v2");
        public static string HardwareId_RemSimulator => GetText("HardwareId_RemSimulator");
        public static string HardwareId_Titan => GetText("HardwareId_Titan");
        public static Bitmap Evrovex_black_200x43px => GetBitmap("Evrovex_black_200x43px");
        public static Bitmap Evrovex_black_RGB_900px => GetBitmap("Evrovex_black_RGB_900px");
        public static Bitmap Evrovex_white_RGB_500x107 => GetBitmap("Evrovex_white_RGB_500x107");
        public static Bitmap Logo_200x41 => GetBitmap("Logo_200x41");
        public static string Match_Address => GetText("Match_Address");
        public static string Match_Any => GetText("Match_Any");
        public static string Match_Birthdate => GetText("Match_Birthdate");
        public static string Match_FirstName => GetText("Match_FirstName");
        public static string Match_Id => GetText("Match_Id");
        public static string Match_LastName => GetText("Match_LastName");
        public static string Match_None => GetText("Match_None");
        public static string Match_Telephone => GetText("Match_Telephone");
        public static string Match_Zip => GetText("Match_Zip");
        public static Bitmap UpArrow => GetBitmap("UpArrow");
    }
}
