/*
 * Holds five advanced reflex settings: a peak pressure offset, two flags, a WBRScale and a LowCut,
 * with defaults of 0, false, false, dB_100 and LowCut_10Hz. SaveToXML creates a
 * WBReflexAdvancedSettings child under the given parent and writes each value as text. LoadFromXML
 * takes that child back and parses every entry strictly with XmlConvert and Enum.Parse, so no
 * value falls back to a default. Clone copies and Equals compares all five fields.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class WBReflexAdvancedSettings
    {
        #region FIELD

        private int peakPressureOffset;

        private bool noPressureCompensation;
        private bool aGC;
        private WBRScale scale;
        private LowCut lowCut;

        #endregion


        #region CONSTRUCTOR

        public WBReflexAdvancedSettings()
        {
            peakPressureOffset = 0;
            noPressureCompensation = false;
            aGC = false;
            scale = WBRScale.dB_100;
            lowCut = LowCut.LowCut_10Hz;
        }

        #endregion


        #region XML

        public void LoadFromXML(XmlElement element)
        {
            // Loading expects the WBReflexAdvancedSettings element itself, the one SaveToXML adds,
            // not its parent.
            if (element.Name != "WBReflexAdvancedSettings")
            {
                throw new Exception("Invalid input");
            }

            // XmlConvert.ToInt32 and ToBoolean throw FormatException on text they cannot parse,
            // for example "yes" in place of "true".
            peakPressureOffset =
                XmlConvert.ToInt32(XmlHelper.SelectSingleNode(element, "PeakPressureOffset").InnerText);
            noPressureCompensation = XmlConvert
                .ToBoolean(XmlHelper.SelectSingleNode(element, "NoPressureCompensation").InnerText);
            aGC = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "aGC").InnerText);
            // Enum.Parse is case-sensitive here and reads the member names that ToString wrote,
            // such as dB_100. An unknown name throws ArgumentException.
            scale = (WBRScale)Enum.Parse(typeof(WBRScale),
                XmlHelper.SelectSingleNode(element, "WBRScale").InnerText);
            lowCut =
                (LowCut)Enum.Parse(typeof(LowCut), XmlHelper.SelectSingleNode(element, "LowCut").InnerText);
        }

        public void SaveToXML(XmlElement parent)
        {
            // Saving creates its own wrapper element, so the caller saves into the parent but must
            // pass the created child, not the parent, to LoadFromXML.
            XmlElement element = XmlHelper.AddElement(parent, "WBReflexAdvancedSettings");
            // XmlConvert writes culture-independent text, so the values read back with XmlConvert
            // do not depend on the machine's locale.
            XmlHelper.AddElement(element, "PeakPressureOffset", XmlConvert.ToString(peakPressureOffset));
            XmlHelper.AddElement(element, "NoPressureCompensation", XmlConvert.ToString(noPressureCompensation));
            XmlHelper.AddElement(element, "aGC", XmlConvert.ToString(aGC));
            XmlHelper.AddElement(element, "WBRScale", scale.ToString());
            XmlHelper.AddElement(element, "LowCut", lowCut.ToString());
        }

        #endregion


        #region METHODs

        public WBReflexAdvancedSettings Clone()
        {
            WBReflexAdvancedSettings wbr6Data = new WBReflexAdvancedSettings
            {
                noPressureCompensation = noPressureCompensation,
                peakPressureOffset = peakPressureOffset,
                aGC = aGC,
                scale = scale,
                lowCut = lowCut
            };
            return wbr6Data;
        }

        public override bool Equals(object obj)
        {
            // Requires exactly the same runtime type, and a null argument throws
            // NullReferenceException.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            WBReflexAdvancedSettings wbr6Data = (WBReflexAdvancedSettings)obj;

            if (noPressureCompensation != wbr6Data.noPressureCompensation)
            {
                return false;
            }

            if (peakPressureOffset != wbr6Data.peakPressureOffset)
            {
                return false;
            }

            if (aGC != wbr6Data.aGC)
            {
                return false;
            }

            if (lowCut != wbr6Data.lowCut)
            {
                return false;
            }

            if (scale != wbr6Data.scale)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Uses object's reference-based hash rather than the fields that Equals compares.
            return base.GetHashCode();
        }

        #endregion


        #region PROPERTIES

        public bool NoPressureCompensation
        {
            get => noPressureCompensation;
            set => noPressureCompensation = value;
        }

        public int PeakPressureOffset
        {
            get => peakPressureOffset;
            set => peakPressureOffset = value;
        }

        public bool AGC
        {
            get => aGC;
            set => aGC = value;
        }

        public WBRScale Scale
        {
            get => scale;
            set => scale = value;
        }

        public LowCut Lowcut
        {
            get => lowCut;
            set => lowCut = value;
        }

        #endregion
    }
}
