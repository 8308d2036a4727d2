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
    public class HardwareImagesResource
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal HardwareImagesResource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ZALNERO.SuiteCommon.SuiteCommonLibrary.Properties.HardwareImagesResource", typeof(HardwareImagesResource).Assembly);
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

        public static Bitmap AA1200_200x100 => GetBitmap("AA1200_200x100");
        public static Bitmap AA222_200x100 => GetBitmap("AA222_200x100");
        public static Bitmap AA222_New_200x100 => GetBitmap("AA222_New_200x100");
        public static Bitmap AA222_New2_200x100 => GetBitmap("AA222_New2_200x100");
        public static Bitmap AC33_200x100 => GetBitmap("AC33_200x100");
        public static Bitmap AC40_1060_200x100 => GetBitmap("AC40_1060_200x100");
        public static Bitmap AC40_200x100 => GetBitmap("AC40_200x100");
        public static Bitmap AD226_200x100 => GetBitmap("AD226_200x100");
        public static Bitmap AD226_v2 => GetBitmap("AD226_v2");
        public static Bitmap AD229e_200x100 => GetBitmap("AD229e_200x100");
        public static Bitmap AD528 => GetBitmap("AD528");
        public static Bitmap AD629_200x100 => GetBitmap("AD629_200x100");
        public static Bitmap Affinity_200x100 => GetBitmap("Affinity_200x100");
        public static Bitmap AS216_px200x100 => GetBitmap("AS216_px200x100");
        public static Bitmap AS608_200x100 => GetBitmap("AS608_200x100");
        public static Bitmap AT235_200x100 => GetBitmap("AT235_200x100");
        public static Bitmap AT235_New_200x100 => GetBitmap("AT235_New_200x100");
        public static Bitmap AT235v3 => GetBitmap("AT235v3");
        public static Bitmap Callisto_200x100 => GetBitmap("Callisto_200x100");
        public static Bitmap Connected_200x100 => GetBitmap("Connected_200x100");
        public static Bitmap Connected_bidirectional_200x100 => GetBitmap("Connected_bidirectional_200x100");
        public static Bitmap Connected_hybrid_200x100 => GetBitmap("Connected_hybrid_200x100");
        public static Bitmap Connected_sync_200x100 => GetBitmap("Connected_sync_200x100");
        public static Bitmap Disconnected_200x100 => GetBitmap("Disconnected_200x100");
        public static Bitmap Disconnected_Simulation => GetBitmap("Disconnected_Simulation");
        public static Bitmap Eagle => GetBitmap("Eagle");
        public static Bitmap Eclipse_200x100 => GetBitmap("Eclipse_200x100");
        public static Bitmap Equinox_200x100 => GetBitmap("Equinox_200x100");
        public static Bitmap Lyra_lying200x100px => GetBitmap("Lyra_lying200x100px");
        public static Bitmap MT10_002 => GetBitmap("MT10_002");
        public static Bitmap MT10_in_MTP10 => GetBitmap("MT10_in_MTP10");
        public static Bitmap otowave2 => GetBitmap("otowave2");
        public static Bitmap Simulation => GetBitmap("Simulation");
        public static Bitmap Titan_200x100_new => GetBitmap("Titan_200x100_new");
    }
}
