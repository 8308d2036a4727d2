/*
 * A compact user control that shows a test line's frequency range and a selection checkbox. The
 * checkbox is visible only for full-band information. SetValues fills the label from the
 * TestLineSetting and, for Center and AssemblyBasedHalfOctave bands, stores a key string in Tag.
 * The Licensed setter attaches an unlicensed-frequency error icon to the checkbox.
 */
using System.Windows.Forms;

using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TECommon.Properties;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// Simplified FrequemnecyWidget for simple ranges only, also does not allow for customization of settings such as Mandatory or SNR
    /// </summary>
    public partial class FrequencyItemSmall : System.Windows.Forms.UserControl {

        /// <summary>
        /// The TestLine setting which is encapsulated by this widget
        /// </summary>
        public TestLineSetting testLineSetting {
            get; set;
        }
        public bool Checked {
            get
            {
                return checkBoxSelected.Checked;
            }
            set
            {
                checkBoxSelected.Checked = value;
            }
        }

        /// <summary>
        /// Only a false value sets the error text. Assigning true changes nothing.
        /// </summary>
        public bool Licensed {
            set
            {
                if ( !value ) {
                    errorProviderLicense.SetError( checkBoxSelected, Resources.String_UnlicensedFrequency );
                }
            }
        }

        public FrequencyItemSmall( int index, TestLineSetting lineSettings, TECommon.BandInformation m ) {
            testIndex = index;
            testLineSetting = lineSettings;

            // InitializeComponent must run before SetValues, which writes to label4 and
            // checkBoxSelected. The transparent BackColor then replaces the designer's DarkRed.
            InitializeComponent();
            BackColor = System.Drawing.Color.Transparent;

            SetValues( lineSettings, m );
        }

        public FrequencyItemSmall() : this( 0, new TestLineSetting(), TECommon.BandInformation.FullBand ) {
        }

        int testIndex = -1;
        public void SetValues( TestLineSetting lineSettings, TECommon.BandInformation m ) {

            testLineSetting = lineSettings;
            method = m;
            // For example, start 500 and end 1000 produce "500-1000 " followed by the Hz resource
            // text.
            label4.Text = lineSettings.StartFrequency.ToString() + "-" + lineSettings.EndFrequency.ToString() + " " + SuiteCommon.SuiteResources.Properties.Resources.Hz;

            checkBoxSelected.Visible = ( m == TECommon.BandInformation.FullBand );

            // Tag is a band prefix plus a frequency; for example, a centre frequency of 1000 gives
            // "Center1000". For other band kinds Tag is not assigned, so a repeated SetValues call
            // keeps the earlier Tag.
            if ( m == TECommon.BandInformation.Center ) {
                Tag = "Center" + lineSettings.CenterFrequency.ToString();
            }
            if ( m == TECommon.BandInformation.AssemblyBasedHalfOctave ) {
                Tag = "HalfOctave" + lineSettings.StartFrequency.ToString();
            }

       }
    }
}
