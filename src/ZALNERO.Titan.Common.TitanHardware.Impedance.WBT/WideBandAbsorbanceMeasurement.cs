using System;
using System.Collections.Generic;
using System.IO;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.GeneralHardware.Impedance.WBT;
using ZALNERO.Common.StandardCommunication;
using static ZALNERO.Titan.Common.TitanHardware.TitanHardware;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance.WBT
{
    /// <summary>
    ///     Laajakaistaisen absorbanssin mittaaja.
    /// </summary>
    internal class WideBandAbsorbanceMeasurement : MeasurementBase, IWideBandAbsorbanceMeasurement
    {
        /// <summary>
        /// Default stimulus level in dB; Start sends it ×10.
        /// </summary>
        double _level = 65;
        int _measuring_time = 2000;
        int _octave_resolution = 24;
        double pressure;
        Age _client_age = Age.Child;
        int _StartFrequency = 250;
        int _StopFrequency = 8000;

        double[] _average_absorbance;
        int _number_of_measurements;

        bool _save_curve = false;
        bool _forced_start = false; 

        WideBandAbsorbanceAndFrequencyConverter AbsFreqConverter = new WideBandAbsorbanceAndFrequencyConverter();

        List<double[]> absorbanceList = new List<double[]>(); 
        int absorbanceCounter;      // Absorbanssi-vertailu muuttuja.    

        /// <summary>
        /// Zero until the first pressure event, so until then the reported difference equals the
        /// actual pressure.
        /// </summary>
        double desiredPressure;     // Halutun paineen muihtuja.
        short actualPressure;       // Vastaanotetun paineen muuttuja.

        bool autoRun;            //Aloitetaanko mittaus automaattisesti kurvin piirtämisen jälkeen

        /// <summary>
        ///     WideBandAbsorbanceMeasurement:in oletus-konstruktori.
        /// </summary>
        /// <param name="hardware">Viittaus Titaniin</param>
        public WideBandAbsorbanceMeasurement(TitanHardware hardware)
            : base(hardware) 
        {
            // 120 slots, the same size Start resets to.
            _average_absorbance = new double[120];
        }



        
#region ImplementedBaseClassFunctions - Tästä-alkaen alkavat Implements base class functions:
        /// <summary>
        ///     Laajakaistaisen mittauksen id-numero. ID-numero, joka määrittää, onko parametreillä
        ///     jokin merkitys näiden mittausten kannalta.
        /// </summary>
        public override int MeasurementId
        {
            get { return 131080; } // Broadband probe-tone testin id.
        }


       
        /// <summary>
        ///     Tarkistaa, onko kaikkia tarjolla olevia mittauksia tuettu
        /// </summary>
        /// <param name="name">Mittauksen hardwaren nimi</param>
        /// <returns>Palauttaa true, jos mittaus tuettu. Muulloin palauttaa false</returns>
        public override bool GetFeatureSupported(string name)
        {
            // Only these setting names are reported as supported; any other name, including an
            // empty one, gives false.
            switch (name)
            {
                case "MeasuringTime":
                case "OctaveResolution":
                case "Level":
                case "ClientAge":
                case "StartFrequency":
                case "StopFrequency":
                case "Pressure":
                    return true;

                default:
                    return false;
            }
        }
        /// <summary>
        ///     Laajakaistaisen absorbanssin mittausta edustava typpi.
        /// </summary>
        public override Type GetInterfaceType
        {
            get { return typeof(IWideBandAbsorbanceMeasurement); }
        }


        /// <summary>
        ///     Aloittaa laajakaistaisen absorbanssin mittauksen standardikommunikoinnin avulla.
        /// </summary>
        /// <param name="comm">Viittaus standardikommunikointiin</param>
        /// <param name="commandLogMode">Pitäisikö komennot kirjoittaa logiin</param>
        protected override void Start(IStandardCommunication comm, bool commandLogMode)
        {
            // Each run starts with an empty 120-slot buffer and a zero count.
            _average_absorbance = new double[120];
            _number_of_measurements = 0;

            // Handlers are registered before any command is sent, so replies that arrive right
            // after the start command are handled. Absorbance and stop events share one handler,
            // which branches on the command. UnsubscribeEvents must list the same events.
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbance, Event_AbsorbanceData);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceStop, Event_AbsorbanceData);
            SetEventReceiver(hardware.Communication, Events.DspStatusMode, Event_DspStatus);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceRawClickData, Event_RawClickData);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceResearchCalibData, Event_ResearchCalibData);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceAdmittanceData, Event_AdmittanceData);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbancePressure, Event_PressureStatus);
            SetEventReceiver(hardware.Communication, Events.WideBandReflectanceData, Event_ReflectanceData);

            Parameters parameters = new Parameters();

            // Forced start is sent as its own command before the start command; the buffer is then
            // cleared so the start command carries only its own fields.
            parameters.Write<ushort>(ForcedStart); //Onko maksimipaineessa forsoitu vai ei
            SendCommand(comm, Command.SetForcedStart, ref parameters);
            parameters.Clear();

            // The order of these writes is the wire layout of the start command and must not
            // change.
            parameters.Write<ushort>((ushort)0); //Levention aste; Ei muuteta, jätetään vakioksi
            if (_save_curve == true)
                parameters.Write<ushort>((ushort)1); // Lisätiedon tallennus
            else
                parameters.Write<ushort>((ushort)0);
            // Convert.ToInt16 rounds to the nearest even integer and throws OverflowException
            // outside -32768..32767.
            parameters.Write<short>(Convert.ToInt16(pressure)); // Pressure on desired, this is in mmH20 as in in 200mmH20
            parameters.Write<ushort>((ushort)0); // Click type, we need reliable click
            parameters.Write<ushort>(_client_age); //ClientAge: 0 = Adult, 1 = Child
            parameters.Write<ushort>((ushort)0); // Calculation algorithm
            // Level is sent in tenths of a dB: 65 dB becomes 650. Convert.ToUInt16 throws
            // OverflowException for negative levels or results above 65535.
            parameters.Write<ushort>(Convert.ToUInt16(_level * 10));  // Stimus taso, level * 10 [dB erotuskerroin]
            // A 2000 ms wait applies only to the start command; it is reset to null right after,
            // so later commands use the default handling.
            comm.TimeoutHandler = 
                delegate (System.Threading.WaitHandle handle)
                {
                    return handle.WaitOne(2000);
                };
            SendCommand(comm, Command.StartWideBandAbsorbanceTest, ref parameters);
            comm.TimeoutHandler = null;
        }

        private ushort GetOctaveResolution(int res)
        {
            switch (res)
            {
                // Maps a fraction-of-octave value to a step: 12 gives 2, 1 gives 24; 4, 5 and any
                // unlisted value give 1.
                case 12:
                    return 2;
                case 6:
                    return 4;
                case 3:
                    return 8;
                case 2:
                    return 12;
                case 1:
                    return 24;
                case 4:
                case 5:
                    return 1;
                default:
                    return 1;
            }
        }

        /// <summary>
        ///     Lukee ohjausyksiköltä tulevat laajakaistaisen absorbanssin mittaustuloksen.
        /// </summary>
        /// <param name="reader">Luku</param>
        /// <param name="version">Laajakaistaisen absorbanssin pakettiversionumero</param>
        protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
        {
            // Overwrites the settings fields with the values the device reports, so StimulusLevel
            // and Pressure read them afterwards, and the next Start sends them.
            _level = reader.ReadInt16();
            // Two bytes between level and pressure are skipped to keep the reader aligned.
            reader.ReadByte();
            reader.ReadByte();
            pressure = reader.ReadInt16();

            var absorbances = new double[175];
            for (var i = 0; i < 175; ++i)
            {
                // Normalises to 0..1, e.g. 65535 gives 1.0 and 32768 gives about 0.5.
                absorbances[i] = reader.ReadUInt16() / 65535.0;
            }
            double[] octaveFrequencies;
            double[] averagedAbsorbances;

            AbsFreqConverter.CalculateFrequenciesForOctaveAveraging(_octave_resolution, out octaveFrequencies);
            AbsFreqConverter.CalculateOctaveAveragedAbsorbances(_octave_resolution, absorbances, out averagedAbsorbances);

            // Välitetään absorbanssimittaus DataManagerille.
            NewMeasurement?.Invoke(octaveFrequencies, averagedAbsorbances, pressure, 32, 0, (int)(pressure - desiredPressure));

            // Ends the measurement only after listeners have received the result.
            MeasurementEnded(ErrorCode.NoError);
        }

        #region Functions for events
        /// <summary>
        ///     DSP_Status, implementaatio. Ei tee mitään.
        /// </summary>
        /// <param name="command">Ohjauksen vastaanottama komento</param>
        /// <param name="parameters">Ohjauksen vastaanottamat parametrit</param>
        /// <param name="data">Vastaanotettu data</param>
        /// <param name="dataLength">Vastaanotettu datan pituus</param>
        private void Event_DspStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {

        }

        /// <summary>
        ///     Clickidatan vastaanottofunktio.
        /// </summary>
        /// <param name="command">Ohjauksen vastaanottama komento</param>
        /// <param name="parameters">Ohjauksen vastaanottamat parametrit</param>
        /// <param name="data">Vastaanotettu data</param>
        /// <param name="dataLength">Vastaanotettu datan pituus</param>
        private void Event_RawClickData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            var buffer = new byte[4];
            var clickData = new int[1024];

            for (var i = 0; i < 1024; ++i)
            {
                // 1024 values of 4 bytes each, 4096 bytes in all; BitConverter uses host byte
                // order.
                data.Read(buffer, 0, 4);
                clickData[i] = BitConverter.ToInt32(buffer, 0);
            }

            NewTimeData?.Invoke(clickData);
        }

        /// <summary>
        ///     Tutkimustarkoituksiin vaadittujen calibrointien vastaanottofunktio.
        /// </summary>
        /// <param name="command">Ohjauksen vastaanottama komento</param>
        /// <param name="parameters">Ohjauksen vastaanottamat parametrit</param>
        /// <param name="data">Vastaanotettu data</param>
        /// <param name="dataLength">Vastaanotettu datan pituus</param>
        private void Event_ResearchCalibData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            var buffer = new byte[4];
            var clickData = new int[1024];    
        
                // The parameter order is fixed. Three Int16 fields are read only to advance past
                // them.
                parameters.ReadInt16();
                parameters.ReadInt16();
                var reliable = parameters.ReadInt16();
                var stimulus = parameters.ReadInt16();
                parameters.ReadInt16();

                var level = parameters.ReadSingle();
                var hw_buffer = parameters.ReadInt32();
                var hw_check = parameters.ReadInt16();
                var pressureDiff = parameters.ReadInt16();

                // Any nonzero value means true.
                var reliableBool = (reliable == 0) ? false : true;
                var stimulusChanged = (stimulus == 0) ? false : true;

                for (var i = 0; i < 1024; ++i)
                {
                    data.Read(buffer, 0, 4);
                    clickData[i] = BitConverter.ToInt32(buffer, 0);
                }            
                NewCalibrationClickData?.Invoke(clickData, reliableBool, stimulusChanged, level, hw_buffer, hw_check, pressureDiff);          
        }

        /// <summary>
        ///     Paineen saapumisen vastaanottofunktio.
        /// </summary>
        /// <param name="command">Ohjauksen vastaanottama komento</param>
        /// <param name="parameters">Ohjauksen vastaanottamat parametrit</param>
        /// <param name="data">Vastaanotettu data</param>
        /// <param name="dataLength">Vastaanotettu datan pituus</param>
        private void Event_PressureStatus(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // Luetaan tuloksena olevan paineen arvo ja halutun paineen arvo.
            var reportedPressure = parameters.ReadInt16();
            // Stored in the field so later absorbance packets can report actual minus desired
            // pressure. The reported pressure is not stored in the actualPressure field, so only
            // desiredPressure is kept here.
            desiredPressure = parameters.ReadInt16();

            // Positive when pressure is above the target: actual 210 and desired 200 give 10.
            ReflexPressureLevel?.Invoke(reportedPressure - desiredPressure);
        }

        /// <summary>
        ///     Neulatestin admittanssin vastaanottofunktio.
        /// </summary>
        /// <param name="command">Ohjauksen vastaanottama komento</param>
        /// <param name="parameters">Ohjauksen vastaanottamat parametrit</param>
        /// <param name="data">Vastaanotettu data</param>
        /// <param name="dataLength">Vastaanotettu datan pituus</param>
        private void Event_AdmittanceData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            var buffer = new byte[4];    // 4-tavuinen puskuri.
            double[] magnitude = new double[175];
            double[] angle = new double[175];
            double[] averagedMagnitude;
            double[] averagedAngle;

            // Luetaan tuloksena olevan admittanssin arvot, 'data'-streamista.
            for (var i = 0; i < 175; ++i)
            {
                // Each bin is two float32 values, 8 bytes, so 175 bins need 1400 bytes; the order
                // is susceptance then conductance.
                data.Read(buffer, 0, 4);
                double susceptance = BitConverter.ToSingle(buffer, 0);

                data.Read(buffer, 0, 4);
                double conductance = BitConverter.ToSingle(buffer, 0);

                // Lasketaan itseisarvo ja vaihekulma asteina.
                magnitude[i] = 1000 * Math.Sqrt(susceptance * susceptance + conductance * conductance);
                // The magnitude array holds magnitude ×1000 (0.003 and 0.004 give 5), and the
                // angle array holds phase in the range -180..180 degrees (equal parts give
                // 45).
                angle[i] = (180 / Math.PI) * Math.Atan2(conductance, susceptance);
            }

            double[] octaveFrequencies;

            AbsFreqConverter.CalculateFrequenciesForOctaveAveraging(_octave_resolution, out octaveFrequencies);
            // Both arrays go through the same octave averaging as absorbance, so they line up with
            // the same frequencies.
            AbsFreqConverter.CalculateOctaveAveragedAbsorbances(_octave_resolution, magnitude, out averagedMagnitude);
            AbsFreqConverter.CalculateOctaveAveragedAbsorbances(_octave_resolution, angle, out averagedAngle);

            // Välitetään admittanssiarvot DataManagerille.
            NewAdmittanceData?.Invoke(averagedMagnitude, averagedAngle);
        }

        /// <summary>
        ///     Absorbanssituloksen vastaanottofunktio.
        /// </summary>
        /// <param name="command">Ohjauksen vastaanottama komento</param>
        /// <param name="parameters">Ohjauksen vastaanottamat parametrit</param>
        /// <param name="data">Vastaanotettu data</param>
        /// <param name="dataLength">Vastaanotettu datan pituus</param>
        private void Event_AbsorbanceData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            // The averaging buffer follows the payload size; if a packet of another length
            // arrives, the buffer is reallocated and the count restarts, so sums from different
            // lengths are never mixed.
            if (_average_absorbance.Length != (dataLength / 2))
            {
                _average_absorbance = new double[dataLength / 2];
                _number_of_measurements = 0;
            }
            _number_of_measurements++;

            double[] frequencies; // Tuloksena oleva taajuustaulukko absorbansseineen.
            double[] absorbance = new double[dataLength / 2];
            double[] octave_absorbance = new double[0];

            byte[] buffer = new byte[1];    // 1-tavuinen puskuri.
            byte[] convert_buffer = new byte[4]; // 4-tavuinen puskuri.

            // Two leading Int16 header values are skipped; they must still be read so the pressure
            // field that follows lines up.
            parameters.ReadInt16();
            parameters.ReadInt16();
            short forced = 0;
            short clickAAmplitude = 0;       // Tuloksena oleva Click A amplitudi.
            int remainingBytes = dataLength;         // Käsiteltävien arvojen määrä.
            int valueIndex = 0;         // valueIndex ylläpitää taulukon nykyistä kohtaa 'buffer'-taulukosta.

            // Stop packets carry three header fields (pressure, click A amplitude, forced flag)
            // followed by float32 values, 4 bytes each. Ordinary packets carry only pressure, then
            // one byte per value, so the two branches must not share a reader.
            if (command == (ushort)Events.WideBandAbsorbanceStop)
            {
                actualPressure = parameters.ReadInt16();
                clickAAmplitude = parameters.ReadInt16();
                forced = parameters.ReadInt16();

                // One value per 4 bytes, e.g. a 480-byte payload gives 120 values; trailing bytes
                // fewer than 4 are not read because the loop needs remainingBytes >= 4.
                frequencies = new double[dataLength / 4];
                absorbance = new double[dataLength / 4];

                // Luetaan tuloksena oleva absorbanssin arvot, 'data'-streamista.
                while (remainingBytes >= 4)
                {
                    data.Read(convert_buffer, 0, 4);
                    absorbance[valueIndex] = BitConverter.ToSingle(convert_buffer, 0);                // Muutetaan tavut floatiksi.
                    remainingBytes = remainingBytes - 4;
                    valueIndex += 1;
                }

            }
            else
            {
                frequencies = new double[dataLength];
                actualPressure = parameters.ReadInt16();

                absorbance = new double[dataLength];

                // Luetaan tuloksena oleva absorbanssin arvot, 'data'-streamista.
                while (remainingBytes >= 1)
                {
                    data.Read(buffer, 0, 1);
                    // Scales a byte to 0..1: 255 gives 1.0, 128 gives about 0.502, 0 gives 0.
                    absorbance[valueIndex] = (double)buffer[0] / 255.0f;
                    remainingBytes = remainingBytes - 1;
                    valueIndex += 1;
                }
            }
            // Frequencies and averaged values both come from _octave_resolution, so their lengths
            // pair up; the frequency array allocated in either branch is replaced here.
            AbsFreqConverter.CalculateFrequenciesForOctaveAveraging(_octave_resolution, out frequencies);
            AbsFreqConverter.CalculateOctaveAveragedAbsorbances(_octave_resolution, absorbance, out octave_absorbance);

            // Välitetään absorbanssimittaus DataManagerille.
            NewMeasurement?.Invoke(frequencies, octave_absorbance, actualPressure, clickAAmplitude, forced, (int)(actualPressure - desiredPressure));

            // Keeps the raw per-bin values of every packet; this class only adds to the list and
            // never removes from it.
            absorbanceList.Add(absorbance);
            absorbanceCounter++;
            // Once the counter reaches 10 it is set back to 9, so after the first ten packets it
            // stays between 9 and 10.
            if (absorbanceCounter == 10)
            {
                absorbanceCounter = 9;
            }


            // Vastaanotettiin stop-komento, lopetetaan mittaus.
            if (command == (ushort)Events.WideBandAbsorbanceStop)
            {
                // Runs last so listeners get the final stop result before the handlers are removed
                // and the measurement ends.
                Stop(hardware.Communication);
            }
        }

        /// <summary>
        ///     Heijastuksen vastaanottofunktio.
        /// </summary>
        /// <param name="command">Ohjauksen vastaanottama komento</param>
        /// <param name="parameters">Ohjauksen vastaanottamat parametrit</param>
        /// <param name="data">Vastaanotettu data</param>
        /// <param name="dataLength">Vastaanotettu datan pituus</param>
        private void Event_ReflectanceData(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            const int numberOfFrequencies = 363;
            // The first Int32 is a byte count. Each measure is 363 pairs of float32, or 2904
            // bytes, so 5808 gives 2 measures; a remainder is dropped by integer division.
            int numberOfMeasures = parameters.ReadInt32() / (numberOfFrequencies * 8);
            byte[] buffer = new byte[4];

            for (int i = 0; i < numberOfMeasures; i++)
            {
                // A new list is built for each measure, so a listener may keep it after the call.
                List<Tuple<double, double>> frequenciesAndReflectance = new List<Tuple<double, double>>();
                for (int j = 0; j < numberOfFrequencies; j++)
                {
                    data.Read(buffer, 0, 4);
                    float frequency = BitConverter.ToSingle(buffer, 0);

                    data.Read(buffer, 0, 4);
                    float reflectance = BitConverter.ToSingle(buffer, 0);

                    frequenciesAndReflectance.Add(new Tuple<double, double>(frequency, reflectance));
                }
                NewReflectanceData?.Invoke(frequenciesAndReflectance);
            }

        }
        #endregion

        /// <summary>
        ///     Lopettaa laajakaistaisen absorbanssin mittauksen standardikommunikoinnin avulla.
        /// </summary>
        /// <param name="comm">Viittaus standardikommunikointiin</param>
        protected override void Stop(IStandardCommunication comm)
        {
            // Handlers are removed first so no device event runs during or after base.Stop. This
            // method is also called from inside the absorbance handler.
            UnsubscribeEvents();

            base.Stop(comm);
            // The measurement is always reported as ended without error here.
            MeasurementEnded(ErrorCode.NoError);
        }

        /// <summary>
        ///     Peruuttaa mittauksen eventtien vastaanottamisen.
        /// </summary>
        private void UnsubscribeEvents()
        {
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbance, null);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceStop, null);
            SetEventReceiver(hardware.Communication, Events.DspStatusMode, null);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceRawClickData, null);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceResearchCalibData, null);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbanceAdmittanceData, null);
            SetEventReceiver(hardware.Communication, Events.WideBandAbsorbancePressure, null);
            SetEventReceiver(hardware.Communication, Events.WideBandReflectanceData, null);
        }
#endregion



#region implements IWideBandAbsorbanceMeasurement
        /// <summary>
        ///     Esiintyvän paineen tasokehote.
        /// </summary>
        public double Pressure
        {
            get { return this.pressure; }
            set { this.pressure = value; }
        }
        /// <summary>
        ///     Stimulukseen kuuluvan stimuluksen tasokehote.
        /// </summary>
        public double StimulusLevel
        {
            get { return this._level; }
            set { this._level = value; }
        }

        /// <summary>
        ///     Mittauksen kokonaiskeston tasokehote.
        /// </summary>
        public int MeasuringTime
        {
            get { return this._measuring_time; }
            set { this._measuring_time = value; }
        }

        /// <summary>
        ///     Taajuusresoluutiotason kehote.
        /// </summary>
        public int OctaveResolution
        {
            get { return this._octave_resolution; }
            set { this._octave_resolution = value; }
        }

        /// <summary>
        ///     Laajakaistaisen absorbanssin mittauksen vastaanottofunktiota vastaava tapahtuma.
        /// </summary>
        public event NewWideBandAbsorbanceMeasurement NewMeasurement;

        /// <summary>
        ///     Mittauksen aloittaa taajuuden kehote.
        /// </summary>
        public int StartFrequency
        {
            get { return this._StartFrequency; } 
            set { this._StartFrequency = value;}
        }

        /// <summary>
        ///     Mittauksen lopettava taajuuskehote.
        /// </summary>
        public int StopFrequency
        {
            get { return this._StopFrequency; }
            set { this._StopFrequency = value; }
        }

        /// <summary>
        ///     Ikäluokan määritin.
        /// </summary>
        public Age ClientAge
        {
            get { return this._client_age; }
            set { this._client_age = value; }
        }

        /// <summary>
        ///     Mahdollistaa datatiedoston luomisen.
        /// </summary>
        public bool SaveCurve
        {
            get { return this._save_curve; }
            set { this._save_curve = value; }
        }
        /// <summary>
        ///     Määritellään aloitetaanko mittaus läpimenomittauksen kautta vai yleisessä kohdassa.
        /// </summary>
        public bool ForcedStart
        {
            get { return this._forced_start; }
            set { this._forced_start = value; }
        }

        /// <summary>
        ///     Heijastusenpaineentason vastaanottamiseen käytettävä tapahtuma.
        /// </summary>
        public event ReflexPressureLevelDelegate ReflexPressureLevel;

        /// <summary>
        ///     Admittanssin vastaanottamiseen käytettävä tapahtuma.
        /// </summary>
        public event NewAdmittanceData NewAdmittanceData;

        /// <summary>
        ///     Aikatietojen vastaanottamiseen käytettävä tapahtuma.
        /// </summary>
        public event NewTimeData NewTimeData;

        /// <summary>
        ///     Clickidan vastaanottamiseen käytettävä tapahtuma.
        /// </summary>
        public event NewCalibrationClickData NewCalibrationClickData;

        /// <summary>
        ///     Heijastumisen vastaanottamiseen käytettävä tapahtuma.
        /// </summary>
        public event Action<List<Tuple<double, double>>> NewReflectanceData;
        /// <summary>
        /// Määrittää automaattisen testin
        /// </summary>
        public bool AutoStart
        {
            get { return this.autoRun; }
            set { this.autoRun = value; }
        }
        #endregion
    }
}
