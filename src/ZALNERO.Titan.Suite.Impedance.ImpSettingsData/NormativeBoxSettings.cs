/*
 * Holds a normative box as a pressure range in whole numbers, a volume range in doubles and a
 * visibility flag, with defaults of -100 to 50, 0.5 to 2.0 and visible. LoadFromXML reads the five
 * values from an element named NormativeBoxSettings through XmlHelper.ReadValue, passing the same
 * defaults the constructor sets. SaveToXML writes them under the same five names into an element
 * the caller supplies. Clone and Equals both cover all five fields.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    public class NormativeBoxSettings
    {
        #region FIELD

        private double normativeBoxMaxVolume;
        private int normativeBoxMaxPressure;
        private double normativeBoxMinVolume;
        private int normativeBoxMinPRessure;
        private bool normativeBoxVisable;

        #endregion


        #region CONSTRUCTOR

        public NormativeBoxSettings()
        {
            normativeBoxVisable = true;
            NormativeBoxMinPRessure = -100;
            NormativeBoxMaxPressure = 50;
            NormativeBoxMinVolume = 0.5;
            NormativeBoxMaxVolume = 2.0;
        }

        #endregion


        #region XML

        public void LoadFromXML(XmlElement element)
        {
            // The caller passes the NormativeBoxSettings element itself, not its parent. Any other
            // name throws, and a null element throws NullReferenceException when Name is read.
            if (element.Name != "NormativeBoxSettings")
            {
                throw new Exception("Invalid input");
            }

            // These key names match the ones SaveToXML writes, so a saved element loads back with
            // the same values.
            normativeBoxVisable = XmlHelper.ReadValue(element, "NormativeBoxVisable", true);
            normativeBoxMinPRessure =
                XmlHelper.ReadValue(element, "NormativeBoxMinPressure", -100);
            normativeBoxMaxPressure =
                XmlHelper.ReadValue(element, "NormativeBoxMaxPressure", 50);
            normativeBoxMinVolume = XmlHelper.ReadValue(element, "NormativeBoxMinVolume", 0.5);
            normativeBoxMaxVolume = XmlHelper.ReadValue(element, "NormativeBoxMaxVolume", 2.0);
        }

        public void SaveToXML(XmlElement normativeBoxElement)
        {
            // Unlike LoadFromXML, a null target is not an error here: nothing is written and no
            // exception is raised.
            if (normativeBoxElement == null)
            {
                return;
            }

            XmlHelper.WriteValue(normativeBoxElement, "NormativeBoxVisable", normativeBoxVisable);
            XmlHelper.WriteValue(normativeBoxElement, "NormativeBoxMinPressure", normativeBoxMinPRessure);
            XmlHelper.WriteValue(normativeBoxElement, "NormativeBoxMaxPressure", NormativeBoxMaxPressure);
            XmlHelper.WriteValue(normativeBoxElement, "NormativeBoxMinVolume", normativeBoxMinVolume);
            XmlHelper.WriteValue(normativeBoxElement, "NormativeBoxMaxVolume", normativeBoxMaxVolume);
        }

        #endregion


        #region METHODs

        public NormativeBoxSettings Clone()
        {
            // The initializer runs after the constructor, so this instance's five values overwrite
            // the constructor defaults.
            NormativeBoxSettings data = new NormativeBoxSettings
            {
                normativeBoxVisable = normativeBoxVisable,
                normativeBoxMinPRessure = normativeBoxMinPRessure,
                normativeBoxMaxPressure = normativeBoxMaxPressure,
                normativeBoxMinVolume = normativeBoxMinVolume,
                normativeBoxMaxVolume = normativeBoxMaxVolume
            };
            return data;
        }

        public override bool Equals(object obj)
        {
            // Only an object of exactly the same runtime type can be equal, and a null argument
            // throws NullReferenceException here.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            NormativeBoxSettings data = (NormativeBoxSettings)obj;

            if (normativeBoxVisable != data.NormativeBoxVisable)
            {
                return false;
            }

            if (normativeBoxMinPRessure != data.NormativeBoxMinPRessure)
            {
                return false;
            }

            if (normativeBoxMaxPressure != data.NormativeBoxMaxPressure)
            {
                return false;
            }

            // Volumes are doubles compared exactly, so 2.0 and 2.0000001 count as different.
            if (normativeBoxMinVolume != data.NormativeBoxMinVolume)
            {
                return false;
            }

            if (normativeBoxMaxVolume != data.NormativeBoxMaxVolume)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The hash comes from object's reference-based implementation, not from the five
            // fields that Equals compares.
            return base.GetHashCode();
        }

        #endregion


        #region PROPERTIES

        public int NormativeBoxMaxPressure
        {
            get => normativeBoxMaxPressure;
            set => normativeBoxMaxPressure = value;
        }

        public int NormativeBoxMinPRessure
        {
            get => normativeBoxMinPRessure;
            set => normativeBoxMinPRessure = value;
        }

        public double NormativeBoxMaxVolume
        {
            get => normativeBoxMaxVolume;
            set => normativeBoxMaxVolume = value;
        }

        public double NormativeBoxMinVolume
        {
            get => normativeBoxMinVolume;
            set => normativeBoxMinVolume = value;
        }

        public bool NormativeBoxVisable
        {
            get => normativeBoxVisable;
            set => normativeBoxVisable = value;
        }

        #endregion
    }
}
