using System;

namespace ZALNERO.Titan.Common.TitanHardware
{
	#region public enumerations

	/// <summary>
	/// Defines the type of printer.
	/// </summary>
	public enum PrinterType
	{
		/// <summary>No printer</summary>
		None,
		/// <summary>Apple printer</summary>
		Apple
	}

	/// <summary>
	/// Defines the hardware language.
	/// </summary>
	public enum HardwareLanguage
	{
		/// <summary>English</summary>
		English,
		/// <summary>German</summary>
		German
	}

	#endregion

	#region private enumerations

	/// <summary>
	/// Files stored within the terminal.
	/// </summary>
	internal enum FileError : uint 
	{
		/// <summary>
		/// These are the status codes returned for file operations. DiskIsFull uses every bit set.
		/// </summary>
		NoError = 0x0,
		FileNotFound = 0x77ffffff,
		OutOfRange = 0x55ffffff,
		DiskIsFull = 0xffffffff
	};

	/// <summary>
	/// Indicates the boot program to run in Titan
	/// </summary>
	internal enum BootProgram
	{
		/// <summary>Impedance program</summary>
		Impedance,
		/// <summary>Calibration program</summary>
		Calibration,
		/// <summary>DPOAE program</summary>
		OAE,
		/// <summary>TEOAE program</summary>
		TEOAE,
		/// <summary>ABRIS program</summary>
		ABRIS
	}

	/// <summary>
	/// Holds the commands that can be passed to Hardware.
	/// </summary>
	internal enum Command
	{
		/// <summary>Ping.</summary>
		Ping = 0x0000,

		/// <summary>Gets the bulk buffer sizes.</summary>
		Getbulkbuffersizes = 0x0001,

		/// <summary>Reset the MCU DSP </summary>
		ResetMcu = 0x0400,

		/// <summary>Delete the specified file.</summary>
		DeleteFile = 0x0401,

		/// <summary>Formats the file storage card.</summary>
		FormatSDCard = 0x0402,

		/// <summary>Specifes the behavior of PC connections.</summary>
		SetPCConnection = 0x0403,

		/// <summary>Sets the hardware date and time.</summary>
		SetDateTime = 0x0404,

		/// <summary>Initialize memory write to USB.</summary>
		SetWriteMemoryInit = 0x0405,

		/// <summary>End memory write to USB.</summary>
		SetWriteMemoryEnd = 0x0406,

		/// <summary>Sets the initials to the Maxim device.</summary>
		SetInitialsToDs2786 = 0x0407,

		/// <summary>Sets the various simulated inputs to different parts of Titan.</summary>
		SetVersions = 0x0408,

		/// <summary>Sets a simulated reflex curve.</summary>
		SetReflexGraph = 0x0409,

		/// <summary>Deletes the specified directory.</summary>
		DeleteDirectory = 0x040a,

		/// <summary>Save display.</summary>
		SaveDiaplay = 0x040b,

		/// <summary>Boots a Dsp-program.</summary>
		BootDsp = 0x040c,

		/// <summary>Sets the bluetooth transfer configuration.</summary>
		BTUartConfig = 0x040D,

		/// <summary>Asks whether a feature is licensed (the same command as IsLicensed).</summary>
		LicenseGet = IsLicensed,

		/// <summary>Is the feature licensed</summary>
		IsLicensed = 0x040E,

		/// <summary>Asks whether an enterprise function is licensed (the same command as IsFunctionLicensed).</summary>
		LicenseGetEnterprise = IsFunctionLicensed,

		/// <summary>Is Function licensed</summary>
		IsFunctionLicensed = 0x040F,

		/// <summary>Attach Fkey text to current point in Speech test</summary>
		SetFKeyText = 0x0411,

		/// <summary>Reset the wireless client counter</summary>
		ResetClientCounter = 0x0416,

		/// <summary>Remove all wireless clients</summary>
		RemoveAllClients = 0x0417,

		/// <summary>Sets the current probe check id.</summary>
		SetProbeCheckId = 0x0600,

		/// <summary>Sets the probe check DP-gram test.</summary>
		SetDPGramTest = 0x0601,

		/// <summary>Sets the probe check DP-gram test point.</summary>
		SetDPGramTestPoint = 0x0602,

		/// <summary>Sets the probe check DP-IO test.</summary>
		SetDPIOTest = 0x0603,

		/// <summary>Sets the probe check DP-IO test point.</summary>
		SetDPIOTestPoint = 0x0604,

		/// <summary>Sets the probe-shoulderbox status monitoring.</summary>
		SetProbeStatusMonitor = 0x0640,

		/// <summary>
		/// The command ids form groups by high byte: 0x04 for system, 0x06 for tests, 0x07 for
		/// calibration, 0x40 for reads and 0x80 for writes.
		/// </summary>
		SetRejectionLevel = 0x0641,

		SetTotalTestTime = 0x0642,

		GotoNextMeasurementPoint = 0x0643,

        GetHWSetup = 0x0644,

        SetSkipPoint = 0x0645,

		/// <summary>Enable EEG electrode monitoring</summary>
        SetEEGElectrodeImpPropeMonitorOnOff = 0x0680,
        
		SetABRISTest = 0x0681,
        SetABRISRejectionLevel = 0x0690,
        StartABRISTest = 0x0691,
        SetChirpCalibrationLevel = 0x0692,
        /// <summary>Get ABRIS MCU and DSP HW config firmware info.</summary>
        GetABRISHWConfig = 0x0693,


        //TEOAE commands
        /// <summary>Sets the TEOAE graph setup on the DSP.</summary>
        TEOAEGraphSetup = 0x0412,

		TEOAESetSetup = 0x06C0,

		TEOAESetBandSetup = 0x06C1,

		TEOAESetSetup2 = 0x06C4,

		TEOAEStartStop = 0x06D0,

		TEOAEClickLevel = 0x06D1,

		TEOAESetRMSNoiseLimit = 0x06D2,

		TEOAESetWaveReproducability = 0x06D3,

		TEOAESetRecordingWindow = 0x06D4,

		TEOAECutOffFrequency = 0x06D5,

		TEOAESendProbeData = 0x06D6,

		TEOAESetPressure = 0x06D7,

        TEOAEStopStimulusStabilityCheck = 0x06D8,

        TEOAESetMix = 0x06FF,
        
        // Older DSP version had a different command for this. This is here do fix loading
        // of old calibration files.
        /// <summary>Check if proble is useable</summary>
        TeoaeProbeCheck = 0x0415,

        /// <summary>Disable timeout while recording TEOAE</summary>
        TEOAEDisableTimeout = 0x06D9,

        SetProbeToneOnOff = 0x0700,

        // Tymp tests
        StartTympTest = 0x0701,

        StartTympTestReversed = 0x0702,

        StartTympTestManual = 0x0703,

		// Reflex
        StartReflexTest = 0x0704,

        StartReflexDecayTest = 0x0705,

        StartReflexLatencyTest = 0x0706,

		// ETF
        StartEtfNonPerforatedTest = 0x0707,

        StartEtfPerforatedTest = 0x0708,

        StartEtfPatulousTest = 0x0709,

        SetSweptProbeTone = 0x070a,

        StartESRTTest = 0x070B,

        // Set different levelcalibration values, not used in Titan
        SetWideBandCalibration = 0x0729,

		EndPreAmpTransducerBulkTransmission = 0x0727,

		EndShoulderboxBulkTransmission = 0x0728,

        TestElectrodeImp = 0x072A,

		/// <summary>
		/// Takes the type, the output and a set flag, and the reply is expected to confirm the
		/// setting.
		/// </summary>
		SetTransducerType = 0x072B,

		SetDpPuretoneLevelCalibration = 0x072C,

		/// <summary>Measures the DPOAE transducer calibration (the same command as SetDpPuretoneLevelCalibration).</summary>
		OaEMeasureHardwareTransducerCalibration = SetDpPuretoneLevelCalibration,

		/// <summary>
		/// The control word switches the stimulus on or off, while the calibration writes carry
		/// type/value pairs.
		/// </summary>
		SetAbrChirpClickLevelCalibration = 0x072D,

		SetClickProbetoneLevel = 0x072E,

		SetTeClickAndInputLevel = 0x072F,

		SetCalibrationMode = 0x0730,
		
		SetAttenuatorCalibration = 0x0731,
		SetPureToneLevelCalibration = 0x0732,
		SetNarrowBandNoiseLevelCalibration = 0x0733,
		SetNoiseAndOtherStimulusLevelCalibration = 0x0734,
		SetProbeToneAndMicLevelCalibration = 0x0735,
		SetMaxAndHltosplLevelCalibrationValues = 0x0736,
		SetVolumeCalibration = 0x0737,
		SetPressureCalibration = 0x0738,
		PumpSpeedCalibration = 0x0739,
		SetProbetoneMicLevelCalibration = 0x073A,
		LoadDSPWithCalibDataFromFlash = 0x073B,
		LoadFlashWithCalibDataFromDSP = 0x073C,
		ReloadCalibrationData = 0x073D,
		TestPumpSystem = 0x073E,
		TestVolume = 0x073F,
		SetControlMeasurement = 0x0740,
		SetTympPressureManual = 0x0741,
		SetPuretoneWithLevel = 0x0742,
		SetInputToOutput = 0x0743,
		SetPumpSpeed = 0x0744,
		GetPressureSensorValue = 0x0746,
		SetSBOutputSwitch = 0x0747,
		/// <summary>Sets the diodes (the same command as SetProbeLed).</summary>
		SetDiods = SetProbeLed,
		SetProbeLed = 0x0748,
		SetPga2500Led = 0x0749,
		SetTestEar = 0x074A,
		SetPreBuildSwitched = 0x074B,
		SetCMSwitch = 0x074D,
		/// <summary>
		/// The reply replaces the request buffer and holds the hardware transducer type.
		/// </summary>
		GetTransducerTypes = 0x074E,
		GetHardwareConfig = 0x074F,
		GetMaxLevel = 0x0750,
		SetHeightAboveSeaLevel = 0x0751,
		SetForcedStart = 0x0755,

		SetPowerSave = 0x07F2,

		//Wide Band tymp
        StartWideBandTympTest = 0x0791,
		StartWideBandAbsorbanceTest = 0x0793,
		StartWideBandReflexTest = 0x0794,

		SetSerialNumber = 0x07d0,
		SetTimeOfCalibration = 0x07d1,
		GetSerialNumber = 0x07d2,
		GetTimeOfCalibration = 0x07d3,
		GetMainboardCalibrationBulkData = 0x07d4,
		GetProbeCalibrationBulkData = 0x07d5,
		GetShoulderboxCalibrationBulkData = 0x07d6,
		SetMainboardCalibrationBulkData = 0x07d7,
		SetProbeCalibrationBulkData = 0x07d8,
		SetShoulderBoxCalibrationBulkData = 0x07d9,
		SetShoulderBoxModelId = 0x07da,
		GetHardwareAndTransducerConfig = 0x07db,
		GetPreAmpTransducerCalibrationBulkData = 0x07dd,
		SetPreAmpTransducerCalibrationBulkData = 0x07de,
		SetWbtCalibData = 0x07DC,

		GetDspFirmwareVersion = 0x07f0,
		ControlCpuFlashAccess = 0x07f1,
		PowerSave = 0x07f2,

		/// <summary>Gets the current versions.</summary>
		GetVersions = 0x0800,
		/// <summary>Gets the current date and time.</summary>
		GetRtcDateTime = 0x0801,

        SetForcedSave = 0x0413,

        ResetLicenses = 0x0418,

        GetForcedSave = 0x0813,

		/// <summary>Start an instruction on the DSP.</summary>
		SendInstruction = 0x2000,
		/// <summary>Reads from flash.</summary>
		ReadFlash = 0x4000,
		/// <summary>Read a file.</summary>
		ReadFile = 0x4001,
		/// <summary>Get the session protocol.</summary>
		Getsessionprotocol = 0x4002,
		/// <summary>Get the license key.</summary>
		GetLicenseKey = 0x4003,
		/// <summary>Gets the setup of the instrument.</summary>
		GetSetup = 0x4004,
		/// <summary>Reads bulk from the DSP.</summary>
		ReadBulkDataFromDsp = 0x4005,
		/// <summary>Reads from bt uart receive fifo.</summary>
		BTUartReadRxBuffer = 0x4006,

		/// <summary>Get DPGram point.FOR USER TESTS ONLY></summary>
		GetComplexDPGramPointSpectrum = 0x4601,
		/// <summary>Get DPIO point.FOR USER TESTS ONLY></summary>
		GetComplexDPIOPointSpectrum = 0x4602,
		
		/// <summary>Write data to CPU or DSP.</summary>
		WriteCPUorDSPdata = 0x8000,
		/// <summary>Write a file.</summary>
		WriteFile = 0x8001,
		/// <summary>Transmit on bt uart.</summary>
		BTUartTx = 0x8002,
		/// <summary>Set the license key.</summary>
		SetLicenseKey = 0x8003,
		/// <summary>Sets the setup of the instriment.</summary>
		SetSetup = 0x8004,
		/// <summary>Writes bulk to the DSP.</summary>
		WriteBulkToDSP = 0x8005,
		/// <summary>Initialize memory write to USB.</summary>
		SendWriteMemory = 0x8006,
		
		/// <summary>Set DPGram point.FOR USER TESTS ONLY></summary>
		SetComplexDPGramPointSpectrum = 0x8601,

		/// <summary>The DPOAE microphone gain the device reports (the MicrophoneGainDpoae event).</summary>
		OaEHardwareTransducerCalibration = 0x14C5,

		/// <summary>Set DPIO point.FOR USER TESTS ONLY></summary>
		SetComplexDPIOPointSpectrum = 0x8602,

		/// <summary>Reads the licence key (the same command as GetLicenseKey).</summary>
		LicenseReadKey = GetLicenseKey,

		/// <summary>Boots a DSP program (the same command as BootDsp).</summary>
		Boot = BootDsp,

		/// <summary>Stores a licence key (the same command as SetLicenseKey).</summary>
		LicenseSet = SetLicenseKey,

		/// <summary>Selects a CPU or DSP memory range for writing (the same command as SetWriteMemoryInit).</summary>
		ReadCPUorDSPdata = SetWriteMemoryInit,

		/// <summary>Writes the selected memory range (the same command as SetWriteMemoryEnd).</summary>
		WriteCPUorDSPdataData = SetWriteMemoryEnd,

		/// <summary>Reads a memory block from the DSP (the same command as ReadBulkDataFromDsp).</summary>
		GetMemoryBlock = ReadBulkDataFromDsp,

		/// <summary>Writes a memory block to the DSP (the same command as WriteBulkToDSP).</summary>
		SetMemoryBlock = WriteBulkToDSP,

		/// <summary>Sets the parameters of the booted module.</summary>
		SetModParameters = 0x0756,
	}

	/// <summary>
	/// Received error reponses from Hardware.
	/// </summary>
	internal enum ErrorType
	{
        /// <summary>
        /// Apart from UnspecifiedError, each value is a single bit.
        /// </summary>
        UnspecifiedError            = 0x0000,
        UnknownCommandID            = 0x0001,
        BusyTesting                 = 0x0002,
        ParameterOutOfRange         = 0x0004,
        HWFaultConfig               = 0x0008,
        NotCorrectFirmwareLoaded    = 0x0010,
        ErrorInCalibrationData      = 0x0020,
        TWICommunicationError       = 0x0040,
        SPICommunicationError       = 0x0080,
        MCUReplyNeeded              = 0x0100,
        BulkMemoryTooSmall          = 0x0200,
        BulkOverflow                = 0x0400,
        ProbeConnectionNotOk        = 0x0800,
        PumpSystemError             = 0x1000
	}

	/// <summary>
	/// Holds extra error info on error reponses from Hardware.
	/// </summary>
	internal enum ErrorInfo
	{
        NoAdditionalInfo = 0,
        TymponometricTest = 1,
        ReflexTest = 2,
        ReflexDecayTest = 3,
        ReflexLatencyTest = 4,
        ETFNonPerforatedTest = 5,
        ETFPerforatedTest = 6,
        ETFPatoulousTest = 7,
        SweptProbeToneTest = 8,
        ManualTympTest = 9,
        ReversedTympTest = 10,
        /// <summary>
        /// The high byte groups the extra info by kind, for example 0x03 for firmware and 0x05 for
        /// flash reads.
        /// </summary>
        PressureOutOfRange = 0x101,
        LevelOutOfRange = 0x102,
        ProbeNotConnected = 0x201,
        ShoulderBoxNotConnected = 0x202,
        IMPFirmware = 0x0301,
        CALFirmware = 0x0302,
        OAEFirmware = 0x0303,
        WBRFirmware = 0x0304,
        /// <summary>
        /// This value and ReversedTympTest overlap with none of the grouped codes.
        /// </summary>
        CalibrationMode = 11,
        BadCalibData = 0x0401,
        UnableToReadProbeFlash = 0x501,
        UnableToReadShoulderBoxFlash = 0x502,
        UnableToSamplePressure = 0x503
	}

	/// <summary>
	/// Different soft event responses.
	/// </summary>
	internal enum Events
	{
		/// <summary>Hardware soft error event.</summary>
		ErrorResponse = 0x000f,
		/// <summary>The seal key was pressed.</summary>
		KeyPressed = 0x1000,
		/// <summary>Formatting finished.</summary>
		FormattingFinished = 0x1002,
		/// <summary>Low battery</summary>
		LowBattery = 0x1003,
		/// <summary>Failure while formatting the SDCard</summary>
		FormattingFailed = 0x1004,

		/// <summary>The probe status has changed.</summary>
		ProbeStatus = 0x1400,
		/// <summary>Tymp data from the DSP.</summary>
		TympEarCanalVolumeData = 0x1401,
		/// <summary>Tymp data from the DSP.</summary>
		TympPressureCompliance = 0x1402,
		/// <summary>Tymp data from the DSP.</summary>
		TympStaticComplianceTppGradient = 0x1403,
        /// <summary>Indicates a completed reversed tymp test.</summary>
        ReversedTympDone = 0x1404,

		/// <summary>Indicates a reflex start.</summary>
		ReflexStart = 0x1405,
		///<summary>Reflex data from the DSP.</summary>
		ReflexData = 0x1406,
		/// <summary>A sub reflex test finished.</summary>
		SubReflexDone = 0x1407,
		/// <summary>Indicates a completed reflex test.</summary>
		ReflexDone = 0x1408,
		/// <summary>Reflex decay data from the DSP.</summary>
		ReflexDecay = 0x1409,
		/// <summary>
		/// The 0x14 ids are spread out and not in numeric order, so any new id must be checked
		/// against all the existing ones.
		/// </summary>
		ReflexLatency = 0x140A,

		ReflexPressureData = 0x1417,
		/// <summary>ETF data from the DSP.</summary>
		EtfNonPerforatedEarcanalVolume = 0x140B,
		/// <summary>ETF data from the DSP.</summary>
		EtfNonPerforatedPressureComplianceData = 0x140C,
		/// <summary>ETF data from the DSP.</summary>
		EtfNonPerforatedTPP = 0x140D,
		/// <summary>ETF data from the DSP.</summary>
		EtfPerforatedData = 0x140E,	
		/// <summary>ETF data from the DSP.</summary>
		EtfPatulousData = 0x140F,
		/// <summary>ETF data from the DSP.</summary>
		EtfSweptProbeToneData = 0x1410,
		/// <summary>Indicates that the ETF perforated is done.</summary>
		EtfPerforatedDone = 0x1411,
		/// <summary>Indicates that the ETF patulous is done.</summary>
		EtfPatulousDone = 0x1412,
        /// <summary>Reversed tymp is done</summary>
        TympReversed = 0x1416,

        TympPressureData = 0x1418,
        
        /// <summary>ESRT data</summary>
        ESRTData = 0x1419,

        /// <summary>Done saving new calibration values.</summary>
		CalibrationDataSaved = 0x14C0,

		PumpTestPressure = 0x14C1,
		VolumeData = 0x14C2,
		PatientResponse = 0x14C4,
		MicrophoneGainDpoae = 0x14C5,
		ElectrodeImpCalib = 0x14C6,
		MicrophoneGainClickMonitor = 0x14C7,
		MicrophoneOffsetTeoae = 0x14C8,

		ProbeShoulderBoxStatus = 0x14F0,
		ShoulderBoxPushButton = 0x14F1,
		DspStatusMode = 0x14F2,

		GeneralDspError = 0x14FF,

		ReceivePreDefinedMessage = 0x2001,
		ReceiveMultipleEvents = 0x9100,

        // TEOAE event codes
        TEOAEProbeStatus = 0x1400,
        TEOAERunningStatus = 0x1701,
        TEOAEBandStatus = 0x1702,
        TEOAETestEnded = 0x1703,
        TEOAEBulkData = 0x96C0,

        ABRISElectrodeImpOK = 0x1680,
		ABRISStart = 0x1681,
		ABRISTimeAndLevel = 0x1682,
		ABRISTestDone = 0x1683,
		ABRISElectrodesFallOFF = 0x1684,
		/// <summary>
		/// Event ids with 0x9 in the high nibble mark bulk data events.
		/// </summary>
		ABRISRawEEGBulk = 0x9680,
        /// <summary>
        /// This has the same value as the first member of another enum but is still a separate
        /// event id.
        /// </summary>
        ABRISFormat = 0x00,

        ABRISDebug1 = 0x1690,
        ABRISDebug2 = 0x1691,

		//probe check event codes
        ProbeCheck = 0x1600,
		DPGramStart = 0x1601,
		DPGramResults = 0x1602,
		DPGramDone = 0x1603,
		DPIOStart = 0x1604,
		DPIOResults = 0x1605,
		DPIODone = 0x1606,
		DPPressure = 0x1607,
		DPAGCDone = 0x1608,
		SetDPGramTestPoint = 0x1609,
		SetDPIOTestPoint = 0x160a,
		NoiseLevel = 0x160b,
        ProbeCheckBulk = 0x9600,
        CompressedDPGramSpectrum = 0x9601,
		CompressedDPIOSpectrum = 0x9602,

		WideBandTympanometryTestDone = 0x1640,
		WideBandReflexDone = 0x1641,
		WideBandTympValues = 0x1642,
        WideBandResonanceFreqTympValues = 0x1643, // Added for conservative smoothing - results in change to middle ear analyzer.
		WideBandAbsorbancePressure = 0x1647,
		WideBandAbsorbance = 0x9140,
		WideBandAbsorbanceStop = 0x9141,
		WideBandTympanometryTmpData = 0x9142,
		WideBandTympanometryData = 0x9143,
		WideBandTympanometryDataPackage = 0x9144,
		WideBandReflexWaveAcquisition = 0x9145,
		WideBandReflexTimeDomainData = 0x9146,
		WideBandReflexAbsFrequencyDomain = 0x9147,
		WideBandAbsorbanceAdmittanceData = 0x9148,
		WideBandAbsorbanceRawClickData = 0x9149,
		WideBandAbsorbanceResearchCalibData = 0x914a,
		WideBand3DTRawClickBulkData = 0x914b,
		WideBandCalibrationData = 0x9640,
		WideBandReflectanceData = 0x914c,
		WideBandZcCalData = 0x914d,

	}

	/// <summary>
	/// Different hardware probe status values.
	/// </summary>
	internal enum ProbeStatus
	{
		/// <summary>There was a probe error.</summary>
		Error = 0x00000000,
		/// <summary>The probe is in the wall of the ear canal.</summary>
		Blocked = 0x00000001,
		/// <summary>The probe is in the ear.</summary>
		InEar = 0x00000002,
		/// <summary>The probe is in the ear and a seal has been obtained.</summary>
		InEarAndSeal = 0x00000004,
		/// <summary>The probe is reade for a tymp test.</summary>
		OutOfEarReady = 0x00000008,
		/// <summary>The probe is in the ear but is leaking.</summary>
		InEarLeaking = 0x00000010,
		/// <summary>The probe seems to be blocked.</summary>
		EarWax = 0x00000020,
		/// <summary>The test has ended.</summary>
		TestEnd = 0x00000040,
		/// <summary>The DPS is testing.</summary>
		Testing = 0x00000080,
		/// <summary>The probe measures in the ear.</summary>
		PostVerifyInEar = 0x00000100,
		/// <summary>The test environment is noisy.</summary>
		Noisy = 0x00000200,
		/// <summary>The stimulus level has been exceeded.</summary>
		StimulusLevelExceeded = 0x00000400,
		/// <summary>The test is on pause.</summary>
		Pause = 0x00000800,
		/// <summary>The probe measurement is not valid.</summary>
		NotValid = 0x00001000,
		/// <summary>The probe is not calibrated.</summary>
        NotCalibrated = 0x00002000,
        /// <summary>Probe not connected.</summary>
        NotConnected = 0x00004000,
        /// <summary>Probe connection is OFF.</summary>
        Off = 0x00008000
	}

    /// <summary>
    /// Different diode colors.
    /// </summary>
    internal enum DiodeColor : short
    {
        /// <summary>No color, i.e. off.</summary>
        Off = 0x0000,
        /// <summary>Green color.</summary>
        Green = 0x0001,
        /// <summary>Red color.</summary>
        Red = 0x0002,
        /// <summary>Yellow color.</summary>
        Yellow = 0x0003,
        /// <summary>Blue color.</summary>
        Blue = 0x0040,
        /// <summary>Cyan color.</summary>
        Cyan = 0x0041,
        /// <summary>Violet color.</summary>
        Violet = 0x0042,
        /// <summary>White color.</summary>
        White = 0x0043,
        /// <summary>Current color.</summary>
        CurrentColor = 0x00ff
    }

    /// <summary>
    /// Different diode states.
    /// </summary>
    internal enum DiodeState : short
    {
        /// <summary>Diode is not flashing.</summary>
        NonFlasing = 1,
        /// <summary>Diode is flashing.</summary>
        Flashing = 2
    }

	/// <summary>
	/// Different hardware pressure drift compensation values.
	/// </summary>
	internal enum PressureDriftCompensation
	{
		/// <summary>No compensation (the same as None).</summary>
		Off = None,

		/// <summary>Pressure compensation (the same as Pressure).</summary>
		On = Pressure,

		/// <summary>Slow drift compensation (the same as Drift).</summary>
		Slow = Drift,

		/// <summary>Drift compensation from a first negative sub-reflex (the same as Drift).</summary>
		FirstSubReflexNegative = Drift,

		/// <summary>no compensation</summary>
		None = 0,
		/// <summary>pressure compensation</summary>
		Pressure = 1,
		/// <summary>drift compensation</summary>
		Drift = 2
	}

	/// <summary>
	/// These numbers are the bit positions the reflex control word uses.
	/// </summary>
	internal enum PumpActiveBetweenReflexes
	{
		/// <summary>No pressure adjustment (the same as NoPressureAdjust).</summary>
		Off = NoPressureAdjust,
		NoPressureAdjust = 0,
		PressureAdjust = 4
	}

	internal enum ReflexTypeEx
	{
		SearchReflexWithoutErrorEvent = 4,
		SearchReflexWithErrorEvent = 8
	}

	internal enum UseIntegrationInReflexDetection
	{
		/// <summary>No integration (the same as ReflexBox).</summary>
		Off = ReflexBox,
		ReflexBox = 0,
		ReflexArea = 2
	}

	/// <summary>
	/// Different PC Connection types.
	/// </summary>
	public enum PcConnectionType
	{
		/// <summary>no pc connection</summary>
		None = 0x00,
		/// <summary>monitor</summary>
		Monitor = 0x01,
		/// <summary>PC is controlling Titan</summary>
		PcControlled = 0x02,
		/// <summary>Connected by USB with the PC in control (the same as PcControlled).</summary>
		Usb = PcControlled,
		/// <summary>
		/// PcConnectionType values are single bits and can be combined.
		/// </summary>
		Synchronize = 0x04
	}

    /// <summary>
    /// Flags stating how the file system should interpret the data.
    /// </summary>
    public enum FileType : ushort
    {
        /// <summary>The patients index file. Used for patient file creation.</summary>
        Patient = 0x0000,
        /// <summary>The data type target for file creation, i.e. the file contains measurements.</summary>
        Data = 0x0002,
        /// <summary>The image target for file creation, i.e. the file contains otoscopic images.</summary>
        Image = 0x0008,
        /// <summary>The protocol type target for file creation, i.e. the file has information of a 
        /// series of measurements.</summary>
        Protocol = 0x4000
    }

	/// <summary>
	/// Flags specifying different files to be saved on the file storage.
	/// </summary>
	internal static class FileNumbers
	{
		/// <summary>The patients index file</summary>
		internal const int PatientIndex = 1;
		/// <summary>The protocol list file.</summary>
		internal const int ProtocolList = 2;
		/// <summary>The temporary unformattted image file.</summary>
		internal const int NotUsed = 3;
		/// <summary>The temporary right ear setup file.</summary>
		internal const int TemporaryRight = 4;
		/// <summary>The temporary left ear setup file.</summary>
		internal const int TemporaryLeft = 5;
		/// <summary>The clinic information file.</summary>
		internal const int ClinicInformation = 6;
		/// <summary>The image list file.</summary>
		internal const int ImageList = 8;
		/// <summary>The patients index file.</summary>
		internal const int PatientInfoMinor = 0;
		/// <summary>The list of studies/sessions.</summary>
		internal const int SeesionListMinor = 1;
	}

	/// <summary>
	/// The modes are single bits, although a write uses only one of them.
	/// </summary>
	internal enum FileWriteMode
	{
		NewFile = 0x0001,
		AppendFile = 0x0002,
		OverwriteFile = 0x0004
	}

	/// <summary>
	/// Different Hardware star modes.
	/// </summary>
	/// <remarks>
	/// More than one flag can be set at the same time.
	/// </remarks>
	/// <example>
	/// <code language="C#">
	/// hardware.StartMode = StartMode.Manual | StartMode.ForcedStartOff;
	/// </code>
	/// </example>
	[Flags]
	internal enum StartMode
	{
		/// <summary>Manual mode (the same as Manual).</summary>
		Mani = Manual,

		/// <summary>Automatic mode (the same as Auto).</summary>
		Automatic = Auto,

		/// <summary>The default: automatic mode.</summary>
		Default = Auto,

		/// <summary>Forced start (the same as ForcedStartOn).</summary>
		ForcedStart = ForcedStartOn,

		/// <summary>Starts as soon as the probe is in place.</summary>
		OnFly = 0x0008,

		/// <summary>Runs on calibration equipment.</summary>
		EquipmentCalibration = 0x0010,

		/// <summary>Half automatic, a point passes with 6 of 7 criteria.</summary>
		HalfAutomaticAnd6OutOf7 = 0x0020,

		/// <summary>Automatic mode.</summary>
		Auto = 0x0000,
		/// <summary>Manual mode.</summary>
		Manual = 0x0001,
		/// <summary>First requirment of forced start.</summary>
		ForcedStartOff = 0x0002,
		/// <summary>Second requirment of forced start.</summary>
		ForcedStartOn = 0x0004
	}

    /// <summary>
    /// Different power save modes.
    /// </summary>
    internal static class PowerSaveMode
    {
        /// <summary>
        /// The power save modes are numbers, not bit flags.
        /// </summary>
        public const short FullPower = 0;
        /// <summary>Turn low battery level afert 3 minutes idle</summary>
        public const short PowerSaveAudioOff = 1;
        public const short Ch1PowerOff = 2;
        /// <summary>Leave instrument ON even if power is lost</summary>
        public const short LowPower = 3;
    }

    /// <summary>
	/// Flags for ON/OFF.
	/// </summary>
	internal static class Flags
	{
		/// <summary>OFF</summary>
		public const short Get = 0x0000;
		/// <summary>ON</summary>
		public const short Set = 0x0001;

		/// <summary>ON</summary>
		public const short On = 0x0001;
		/// <summary>OFF</summary>
		public const short Off = 0x0000;
	}

    /// <summary>
    /// Hardware control commands.
    /// </summary>
    internal enum ControlCommand
    {
        /// <summary>Stop running DSP-program</summary>
        Stop = 0x0001,
        /// <summary>Restart application-program on the DSP</summary>
        Start = 0x0002
    }

	/// <summary>
	/// Holds flags returned when asking for hardware configuration.
	/// </summary>
	internal static class CalculateMicGain
	{
        /// <summary>
        /// These are the values sent for turning microphone gain calculation on or off.
        /// </summary>
        public const short On = 1;
        public const short Off = 0;
	}

    /// <summary>
    /// Which output to use.
    /// </summary>
    internal enum HwOutputTransducer
    {
        /// <summary>Ipsi-lateral phone.</summary>
        ProbeIpsi = 1,
        /// <summary>Contra-lateral phone using channel 2.</summary>
        ProbeCh2 = 2,
        /// <summary>Contra-lateral phone: channel 1, used as for preampplified transducer</summary>
        ContraPhone = 4,
        /// <summary>Headset phone. Channel 1, left.</summary>
        Headset1Left = 16,
        /// <summary>Headset phone. Channel 2, right.</summary>
        Headset1Right = 32,
    }


    /// <summary>
    /// Different hardware transducer types.
    /// </summary>
    internal enum HwTransducerType : short
    {
        /// <summary>Transducer not used (the same as Undefined).</summary>
        NotUsed = Undefined,

        /// <summary>Unknown transducer type.</summary>
        Unknown = -1,

        /// <summary>Undefined type</summary>
        Undefined = 0,

        /// <summary>iow probe</summary>
        IowProbe = 1,
        /// <summary>TDH 39 head phone</summary>
        TDH39 = 2,
        /// <summary>CIR 55 head phone</summary>
        CIR55 = 4,
        /// <summary>EarTone 3A head phone</summary>
        EarTone3A = 8,
        /// <summary>EarTone 5A head phone</summary>
        EarTone5A = 16,
        /// <summary>HDA 200 type transducer for diagnostic audiometry (headphone)</summary>
        HDA200 = 32,
        /// <summary>HDA 280 type transducer for diagnostic audiometry (headphone)</summary>
        HDA280 = 64,
        /// <summary>Ear cup headphone (the same as EarCupDorrivex).</summary>
        EarCupSanibel = EarCupDorrivex,
        /// <summary>EarCupDorrivex is headphone</summary>
        EarCupDorrivex = 128,
        /// <summary>DD45 type transducer for diagnostic audiometry (headphone)</summary>
        DD45 = 256,

        /// <summary>Iowa transducer (ILO-292)</summary>
        IowaProbe = 0x0803,

        /// <summary>IP30ELephantEarphone - is a headphone. Hardware expects this type for validating HW enhance for DPOAE.</summary>
        IP30 = 0x2030,
        /// <summary>IP30ELephantEarDorrivex - is a headphone. Hardware expects this type for validating HW enhance for DPOAE.</summary>
        IP30EarCupsDorrivex = 0x7081,

        /// <summary>IP30 with ear cups (the same as IP30EarCupsDorrivex).</summary>
        IP30EarCupsSanibel = IP30EarCupsDorrivex,
    }
    #endregion
}
