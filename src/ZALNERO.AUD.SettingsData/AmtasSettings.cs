using System;
using System.Xml;

namespace ZALNERO.AUD.SettingsData
{
    using ZALNERO.Common.CommonTools.EncryptionTools;
    using ZALNERO.Common.XmlTools;
    using System.Security.Cryptography;

    /// <summary>
    /// AMTAS Settings
    /// </summary>
    public class AmtasSettings : ICloneable
    {
        /// <summary>
        /// Gets or sets DisplayPatientInformationScreen
        /// </summary>
        public bool DisplayPatientInformationScreen { get; set; } = true;

        /// <summary>
        /// Gets or sets CheckHeadphones
        /// </summary>
        public bool CheckHeadphones { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating what instructions to show the patient
        /// </summary>
        public AMTASInstructions ShowInstructions { get; set; } = AMTASInstructions.Video;

        /// <summary>
        /// Gets or sets a value indicating whether A&A/WRS results screening
        /// </summary>
        public bool IsScreening { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating if the Pure tone Air (PTA) test is included
        /// </summary>
        public bool RunPureToneAir { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating if the Pure tone Bone (PTB) test is included
        /// </summary>
        public bool RunPureToneBone { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating if the suprathreshold test (SRT) test is included
        /// </summary>
        public bool RunSpeech { get; set; } = true;

        /// <summary>
        /// Static arrays are shared by every instance through the defaults below, so writing into
        /// an element of Frequencies changes the default for all instances. Replace the array
        /// instead.
        /// </summary>
        private static readonly int[] mandatoryFrequencies = new[] { 250, 500, 1000, 2000, 4000, 8000 };

        /// <summary>
        /// Gets or sets the PTA test frequencies (Hertz)
        /// </summary>
        public int[] Frequencies { get; set; } = mandatoryFrequencies;

        private static readonly int[] mandatoryBoneFrequencies = new[] { 500, 1000, 2000, 4000 };

        /// <summary>
        /// Gets or sets the PTB test frequencies (Hertz)
        /// </summary>
        public int[] BoneFrequencies { get; set; } = mandatoryBoneFrequencies;

        private static readonly int[] basicScreeningFrequencies = new[] { 500, 1000, 2000, 4000 };

        /// <summary>
        /// Gets or sets the screening frequencies (Hertz)
        /// </summary>
        public int[] ScreeningFrequencies { get; set; } = basicScreeningFrequencies;

        /// <summary>
        /// Gets or sets a value indicating whether the inter frequencies are automatically tested if the difference is 20dB or more
        /// </summary>
        public bool TestInterOctaveFrequenciesIfDifference20dBOrGreater { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether disable masking In the air
        /// </summary>
        public bool DisableMaskingInAir { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether the right ear is test for SRT
        /// </summary>
        public bool TestSRTRight { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the left ear is test for SRT
        /// </summary>
        public bool TestSRTLeft { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the right ear is test for WRS
        /// </summary>
        public bool TestWRSRight { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the left ear is test for WRS
        /// </summary>
        public bool TestWRSLeft { get; set; } = true;

        /// <summary>
        /// Gets or sets the intensity list to use as reference for the WRS test
        /// </summary>
        public WRSIntensityReference WrsIntensityReference { get; set; }

        /// <summary>
        /// Gets or sets the intensity to use as reference for the WRS test
        /// </summary>
        public int WrsIntensityReferenceLevel { get; set; } = 20;

        /// <summary>
        /// Gets or sets the screening intensity level
        /// </summary>
        public int ScreeningIntensity { get; set; } = 25;

        /// <summary>
        /// Gets or sets the screening pass criteria
        /// </summary>
        public int ScreeningPassCriteria { get; set; } = 2;

        /// <summary>
        /// Gets or sets Exit Password
        /// </summary>
        public string ExitPassword { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets Startup Password
        /// </summary>
        public string StartupDisplay { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether use the system password
        /// </summary>
        public bool UseSystemPassword { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating which output transducer to use
        /// </summary>
        public AMTASOutputTransducer OutputTransducer { get; set; }

        /// <summary>
        /// Read settings from Xml element
        /// </summary>
        /// <param name="parent">The parent element</param>
        public void LoadSettings(XmlElement parent)
        {
            this.DisplayPatientInformationScreen = parent.ReadValue("DisplayPatientInformationScreen", true);
            this.CheckHeadphones = parent.ReadValue("CheckHeadphones", false);
            this.ShowInstructions = parent.ReadValue("ShowInstructions", AMTASInstructions.Video);
            this.IsScreening = parent.ReadValue("IsScreening", false);
            this.RunPureToneAir = parent.ReadValue("RunPureToneAir", true);
            this.RunPureToneBone = parent.ReadValue("RunPureToneBone", false);
            this.RunSpeech = parent.ReadValue("RunSpeech", true);
            var element = XmlHelper.SelectSingleNode(parent, "AirFrequencies");
            if (element != null)
            {
                var frequencies = XmlHelper.SelectNodes(element, "Frequency");
                // The array is sized from the node count and filled in document order. int.Parse
                // throws on empty or non-numeric text, so one bad entry stops the whole load.
                this.Frequencies = new int[frequencies.Count];
                var index = 0;
                foreach (XmlNode frequency in frequencies)
                {
                    this.Frequencies[index++] = int.Parse(frequency.InnerText);
                }
            }
            else
            {
                // A missing AirFrequencies element restores the shared default set, but an empty
                // one gives an empty array.
                this.Frequencies = mandatoryFrequencies;
            }

            var boneElement = XmlHelper.SelectSingleNode(parent, "BoneFrequencies");
            if (boneElement != null)
            {
                var boneFrequencies = XmlHelper.SelectNodes(boneElement, "Frequency");
                // Same rules as the air frequencies: document order is kept, and bad text throws.
                this.BoneFrequencies = new int[boneFrequencies.Count];
                var index = 0;
                foreach (XmlNode boneFrequency in boneFrequencies)
                {
                    this.BoneFrequencies[index++] = int.Parse(boneFrequency.InnerText);
                }
            }
            else
            {
                this.BoneFrequencies = mandatoryBoneFrequencies;
            }

            var screeningElement = XmlHelper.SelectSingleNode(parent, "ScreeningFrequencies");
            if (screeningElement != null)
            {
                var screeningFrequencies = XmlHelper.SelectNodes(screeningElement, "Frequency");
                // Same rules as the air frequencies. A missing element falls back to 500, 1000,
                // 2000 and 4000 Hz.
                this.ScreeningFrequencies = new int[screeningFrequencies.Count];
                var index = 0;
                foreach (XmlNode frequency in screeningFrequencies)
                {
                    this.ScreeningFrequencies[index++] = int.Parse(frequency.InnerText);
                }
            }
            else
            {
                this.ScreeningFrequencies = basicScreeningFrequencies;
            }

            this.DisableMaskingInAir = parent.ReadValue("DisableMaskingInAir", false);
            this.TestInterOctaveFrequenciesIfDifference20dBOrGreater = parent.ReadValue("TestInterOctaveFrequenciesIfDifference20dBOrGreater", true);
            this.TestSRTRight = parent.ReadValue("TestSRTRight", true);
            this.TestSRTLeft = parent.ReadValue("TestSRTLeft", true);
            this.TestWRSRight = parent.ReadValue("TestWRSRight", true);
            this.TestWRSLeft = parent.ReadValue("TestWRSLeft", true);
            // WrsIntensityReference has no initializer, so PTA applies only when settings are
            // loaded.
            this.WrsIntensityReference = parent.ReadValue("WrsIntensityReference", WRSIntensityReference.PTA);
            this.WrsIntensityReferenceLevel = parent.ReadValue("WrsIntensityReferenceLevel", 20);
            this.ScreeningIntensity = parent.ReadValue("ScreeningIntensity", 25);
            this.ScreeningPassCriteria = parent.ReadValue("ScreeningPassCriteria", 2);
            // The default exit password is the SHA-256 output of an empty string, so a stored
            // password is expected to be in the same encrypted form. ExitPassword is stored and
            // read back as it is, without further encryption.
            var encryptor = SHA256.Create();
            this.ExitPassword = parent.ReadValue("ExitPassword", encryptor.Encrypt(string.Empty));
            this.UseSystemPassword = parent.ReadValue("UseSystemPassword", true);
            this.StartupDisplay = parent.ReadValue("StartupDisplay", string.Empty);
            // OutputTransducer has no initializer, so HeadPhones is the default only when settings
            // are loaded.
            this.OutputTransducer = parent.ReadValue("OutputTransducer", AMTASOutputTransducer.HeadPhones);
        }

        /// <summary>
        /// Write settings to the parent element.
        /// </summary>
        /// <param name="parent">The parent element</param>
        /// <returns>The XML containing the settings</returns>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            parent.WriteValue("DisplayPatientInformationScreen", this.DisplayPatientInformationScreen);
            parent.WriteValue("CheckHeadphones", this.CheckHeadphones);
            parent.WriteValue("ShowInstructions", this.ShowInstructions);
            parent.WriteValue("IsScreening", this.IsScreening);
            parent.WriteValue("RunPureToneAir", this.RunPureToneAir);
            parent.WriteValue("RunPureToneBone", this.RunPureToneBone);
            parent.WriteValue("RunSpeech", this.RunSpeech);
            // AddElement appends, so calling this on an element that already holds settings adds a
            // second set of frequency lists. LoadSettings reads only the first.
            var airFrequencies = parent.AddElement("AirFrequencies");
            foreach (var frequency in this.Frequencies)
            {
                airFrequencies.AddElement("Frequency", frequency.ToString());
            }

            var boneFrequencies = parent.AddElement("BoneFrequencies");
            foreach (var boneFrequency in this.BoneFrequencies)
            {
                boneFrequencies.AddElement("Frequency", boneFrequency.ToString());
            }

            var screeningFrequencies = parent.AddElement("ScreeningFrequencies");
            foreach (var screeningFrequency in this.ScreeningFrequencies)
            {
                screeningFrequencies.AddElement("Frequency", screeningFrequency.ToString());
            }

            parent.WriteValue("DisableMaskingInAir", this.DisableMaskingInAir);
            parent.WriteValue("TestInterOctaveFrequenciesIfDifference20dBOrGreater", this.TestInterOctaveFrequenciesIfDifference20dBOrGreater);
            parent.WriteValue("TestSRTRight", this.TestSRTRight);
            parent.WriteValue("TestSRTLeft", this.TestSRTLeft);
            parent.WriteValue("TestWRSRight", this.TestWRSRight);
            parent.WriteValue("TestWRSRight", this.TestWRSRight);
            parent.WriteValue("TestWRSLeft", this.TestWRSLeft);
            parent.WriteValue("WrsIntensityReference", this.WrsIntensityReference);
            parent.WriteValue("WrsIntensityReferenceLevel", this.WrsIntensityReferenceLevel);
            parent.WriteValue("ScreeningIntensity", this.ScreeningIntensity);
            parent.WriteValue("ScreeningPassCriteria", this.ScreeningPassCriteria);
            // The password is written as it is held, which is the encrypted form LoadSettings
            // reads.
            parent.WriteValue("ExitPassword", this.ExitPassword);
            parent.WriteValue("UseSystemPassword", this.UseSystemPassword);
            parent.WriteValue("StartupDisplay", this.StartupDisplay);
            parent.WriteValue("OutputTransducer", this.OutputTransducer);
            return parent;
        }

        /// <summary>
        /// Creates a copy of the settings
        /// </summary>
        /// <returns>The copy</returns>
        public object Clone()
        {
            // A shallow copy shares the frequency arrays with the original. Changing an element
            // changes both, while replacing the array does not.
            return this.MemberwiseClone() as AmtasSettings;
        }
    }
}
