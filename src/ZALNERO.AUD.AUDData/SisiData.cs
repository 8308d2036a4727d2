/*
 * Holds one SISI test result for an ear side and frequency, and moves it to and from XML under a
 * SISI element. LoadData reads the EarSide, Frequency and NumResponses children that SaveData
 * writes, so the element names in both methods must stay in step. The clone methods give copies
 * whose read-only flag can then be cleared.
 */
using System;
using System.Xml;
using ZALNERO.AUD.AUDCommon;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using System.Globalization;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;


namespace ZALNERO.AUD.AUDData
{
    public class SisiData : TestData, ICloneable
    {
        private EarSide earSide = EarSide.NULL;

		private int frequency;

		private int result;

		public SisiData(bool ReadOnly)
            : base(ReadOnly)
        {
		}

        public EarSide EarSide
        {
            get { return this.earSide; }
            set { this.earSide = value; }
        }

        public int Frequency
        {
            get { return this.frequency; }
            set { this.frequency = value; }
        }

        public int Result
        {
            get { return result; }
            set { this.result = value; }
        }


        /// <summary>
        /// Expects a SISI child under the given element. Enum.Parse and int.Parse throw if the text
        /// is not a known EarSide name or an integer. Any fields set before the failing one stay
        /// changed.
        /// </summary>
        public override void LoadData(XmlElement measuredDataElement)
        {
            this.EarSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measuredDataElement, "SISI/EarSide").InnerText);
            this.Frequency = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SISI/Frequency").InnerText);
            this.Result = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SISI/NumResponses").InnerText);
        }

		/// <summary>
		/// Appends the SISI element to the given parent and returns that parent, not the new child
		/// element.
		/// </summary>
		public override XmlElement SaveData(XmlElement measuredElement)
        {
			new CultureInfo("en-us");
			XmlElement measuredDataElement = XmlHelper.AddElement(measuredElement, "SISI");
			XmlHelper.AddElement(measuredDataElement, "EarSide", this.EarSide.ToString());
			XmlHelper.AddElement(measuredDataElement, "Frequency", this.Frequency.ToString());
			XmlHelper.AddElement(measuredDataElement, "NumResponses", this.result.ToString());
			return measuredElement;
		}

		
		public override Common.AudiogramSuiteAndModuleInterface.TestType TestType
        {
        	get
        	{
                return Common.AudiogramSuiteAndModuleInterface.TestType.SISI;
        	}
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies every field, and this class adds only value-type fields, so none
        /// of them is shared with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone() as SisiData;
        }

        #endregion

        /// <summary>
        /// MemberwiseClone also copies the read-only flag, so it is reset on the copy only and the
        /// original keeps its flag.
        /// </summary>
        internal SisiData CloneAsWritable()
        {
            SisiData clone = (SisiData)Clone();
            clone.readOnly = false;
            return clone;
        }
    }
}
