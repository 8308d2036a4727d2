using System;
using System.Windows.Forms;

using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TECommon.Properties;

namespace ZALNERO.TEOAE.TESettingsUI {
    /// <summary>
    /// Widget for modifying the test lines/Frequencies/selected frequency ranges which will be tested during the test
    /// The widget allows the definition of wether a test line is mandatory for a test to succeed, provides feedback on when frequency ranges are unlicensed
    /// </summary>
    public partial class FrequencyItem:System.Windows.Forms.UserControl, System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// Define the action to perform once the user checked the test line
        /// </summary>
        public delegate void OnCheckedChanged();
        /// <summary>
        /// Define the action to perform when the user changed the minSNR value for this TestLine
        /// </summary>
        public delegate void OnSNRChanged( int snr );
        /// <summary>
        /// Define the action to perform when the user changed the mandatory status for this TestLine
        /// </summary>
        public delegate void OnMandatoryChanged( bool mandatory );

        /// <summary>
        /// flag to indicate that the widget is just updated with values, no user interaction
        /// </summary>
        private bool initializing = false;

        /// <summary>
        /// The TestLine setting which is encapsulated by this widget
        /// </summary>
        public TestLineSetting testLineSetting {
            get; set;
        }
        /// <summary>
        /// The user selected tis testline as mandatory
        /// </summary>
        public bool Selected {
            // This reads and writes the mandatory checkbox, not checkBoxSelected.
            get
            {
                return checkBoxMandatory.Checked;
            }
            set
            {
                checkBoxMandatory.Checked = value;
            }
        }

        /// <summary>
        /// This reads and writes checkBoxSelected.
        /// </summary>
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

        public bool Licensed {
            set
            {
                if ( !value ) {
                    // Only a false value has an effect. It attaches the unlicensed warning to the
                    // range label.
                    errorProvider1.SetError( label4, Resources.String_UnlicensedFrequency );
                }
            }
        }
        /// <summary>
        /// The user defined minSNR, the retunred value will be a integer value between 5 and 25, so possible snr values are limited
        /// </summary>
        public int MinSNR {
            get
            {
                // The selector lists 21 items from 25 down to 5. Index 0 gives 25 and index 20
                // gives 5.
                return ( 25 - upDownMinSNR.SelectedIndex );
            }
            set
            {
                initializing = true;
                // The value is stored even outside 5..25. In that case the selector keeps its
                // previous item.
                testLineSetting.MinSNR = value;
                if ( value > 4 && value < 26 ) {
                    // For example, 12 selects index 13.
                    upDownMinSNR.SelectedIndex = 25 - value;
                }
                initializing = false;
            }
        }
        public bool Mandatory {

            set
            {
                initializing = true;
                testLineSetting.Mandatory = value;

                checkBoxMandatory.Checked = value;
                    initializing = false;
                }
        }

        /// <summary>
        /// This sets Enabled only on the three inputs. The control's own Enabled is left unchanged.
        /// </summary>
        public bool Enabled {
            set
            {
                checkBoxMandatory.Enabled = value;
                checkBoxSelected.Enabled = value;
                upDownMinSNR.Enabled = value;
            }
        }

        public FrequencyItem( int index, TestLineSetting lineSettings ) {
            testLineSetting = lineSettings;

            InitializeComponent();
            // This replaces the DarkRed background set by the designer.
            this.BackColor = System.Drawing.Color.Transparent;

            SetValues( lineSettings );
        }

        public FrequencyItem() : this( 0, new TestLineSetting() ) {
        }


        public void SetValues( TestLineSetting lineSettings ) {
            initializing = true;
            // Unlike the SNR handler, the checkbox handlers do not check initializing, so this can
            // raise onCheckedChanged.
            checkBoxSelected.Checked = false;
            testLineSetting = lineSettings;

            label4.Text = lineSettings.StartFrequency.ToString() + "-" + lineSettings.EndFrequency.ToString();
            // MinSNR's setter clears initializing on exit, so the steps after this run unguarded.
            MinSNR = lineSettings.MinSNR;
            checkBoxMandatory.Checked = lineSettings.Mandatory;

            initializing = false;
        }



        private void checkBoxSelected_CheckedChanged( object sender, EventArgs e ) {
            if ( onCheckedChanged != null ) {
                onCheckedChanged();
            }
        }
        private void checkBoxMandatory_CheckedChanged( object sender, EventArgs e ) {
            // This runs for programmatic changes too, including the Mandatory setter and
            // SetValues.
            testLineSetting.Mandatory = checkBoxMandatory.Checked;
            if ( onMandatoryChanged != null ) {
                onMandatoryChanged( testLineSetting.Mandatory );
            }
            // Sender and args are null, so listeners must not rely on them.
            PropertyChanged?.Invoke( null, null );
        }

        /// <summary>
        /// Event that is fired when the user changes the checked status
        /// </summary>
        public event OnCheckedChanged onCheckedChanged = null;
        /// <summary>
        /// Event that is fired when the user changes the MinSNR value
        /// </summary>
        public event OnSNRChanged onSNRChanged = null;
        /// <summary>
        /// Event that is fired when the user changes the 'Mandatory' status
        /// </summary>
        public event OnMandatoryChanged onMandatoryChanged = null;

        private void upDownMinSNR_SelectedItemChanged( object sender, EventArgs e ) {
            // This skips changes made by the MinSNR setter so that they raise no events.
            if ( initializing ) {
                return;
            }
            testLineSetting.MinSNR = MinSNR;
            if ( onSNRChanged != null ) {
                onSNRChanged( testLineSetting.MinSNR );
            }
            PropertyChanged?.Invoke( null, null );
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
