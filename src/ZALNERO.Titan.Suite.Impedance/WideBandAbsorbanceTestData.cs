/*
 * Collects the measurement lines of a wide band absorbance or wide band tympanometry test,
 * together with left and right example conditions and a temporary copy of each. Lines are added,
 * looked up by index or ear side, and removed through wideBandDataLineList, which
 * WideBandTestDataLineList also exposes directly. LoadFromXML clears the list and takes the test
 * type from the first child of Settings/TypeSettings. It then creates the matching settings object
 * and loads every Measured element under Data/RecordedData as a line. SaveToXML writes the
 * settings and only the selected lines back into that layout, SaveTempToXML rewrites only the
 * temporary condition entries, and SaveResearchData writes each line's points to script files.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestRules;
using ZALNERO.Titan.Suite.Impedance.WBT;
using ImpSettingsData = ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;

namespace ZALNERO.Titan.Suite.Impedance
{
	public class WideBandAbsorbanceTestData : ImpTestData.TestData
	{

		/*
		 * attributes
		 */
		private WBAExampleCondition exampleConditionLeft = WBAExampleCondition.NACondition;
		/// <summary>
		/// Right-ear counterpart of exampleConditionLeft; it and the two temporary fields below
		/// start as NACondition and are read from the Settings element on load.
		/// </summary>
		private WBAExampleCondition exampleConditionRight = WBAExampleCondition.NACondition;
		/// <summary>
		/// Temporary pair, loaded from ExampleConditionLeftTemporary and
		/// ExampleConditionRightTemporary.
		/// </summary>
		private WBAExampleCondition exampleConditionLeftTemp = WBAExampleCondition.NACondition;
		private WBAExampleCondition exampleConditionRightTemp = WBAExampleCondition.NACondition;

		/// <summary>
		/// Lines in insertion order; the index lookups and GetLastWideBandDataLine depend on that
		/// order.
		/// </summary>
		private List<WideBandAbsorbanceTestDataLine> wideBandDataLineList = new List<WideBandAbsorbanceTestDataLine>();
		
		public WideBandAbsorbanceTestData() { }

		
		/// <summary>
		/// This method checks if this WideBandAbsorbanceTestData has data for the specified side
		/// </summary>
		/// <param name="side"></param>
		/// <returns></returns>
		public override bool HasData(EarSide side)
		{
			foreach (WideBandAbsorbanceTestDataLine wideBandTestLine in wideBandDataLineList)
			{
				// A Left line matches any requested side except Right, and a Right line any side
				// except Left, so asking for Both or None finds either ear; lines tagged with
				// another side never match. Example: side Both with one Left line that has points
				// returns true.
				if ((wideBandTestLine.EarSide == EarSide.Left && side != EarSide.Right) || (wideBandTestLine.EarSide == EarSide.Right && side != EarSide.Left)) // "None" is considered to have both sides
				{
					// A matching line counts only when its result data holds at least one point.
					if (wideBandTestLine.WBAResultData.GetCount() > 0)
					{ return true; }
				}
			}
			return false;
		}

		/// <summary>
		/// This method adds a WideBandAbsorbanceTestDataLine to this WideBandAbsorbanceTestData object
		/// </summary>
		/// <param name="tdLine"></param>
		public void AddTestDataLine(WideBandAbsorbanceTestDataLine tdLine)
		{
			// Nothing is checked, so the same line object can be added more than once.
			wideBandDataLineList.Add(tdLine);
		}


		public void CalculateRMS()
		{
            int k = wideBandDataLineList.Count;

			if (k < 2)
			{
				return;
			}

            int j = wideBandDataLineList[0].WBAResultData.DataList.Count;

			double rms = 0;
            for (int i = 0; i < j; i++)
            {
				rms += Math.Pow(wideBandDataLineList[0].WBAResultData.DataList[i].Y - wideBandDataLineList[k-1].WBAResultData.DataList[i].Y, 2);
            }

			rms /= j;
			rms = Math.Sqrt(rms);


		}



		/// <summary>
		/// This method removes a WideBandAbsorbance with the self index
		/// </summary>
		/// <param name="testDataLineIndex"></param>
		public void RemoveWideBandAt(int testDataLineIndex)
		{
			// Out-of-range indexes are ignored instead of throwing.
			if (testDataLineIndex >= 0 && testDataLineIndex < wideBandDataLineList.Count)
				this.wideBandDataLineList.RemoveAt(testDataLineIndex);
		}

        /// <summary>
        /// This method removes a WideBandAbsorbance from this WideBandAbsorbanceTestData Object
        /// </summary>
        /// <param name="testDataLine"></param>
        public void RemoveWideBand(WideBandAbsorbanceTestDataLine testDataLine)
        {
            // Removes only the first matching occurrence; a line that is not in the list is
            // ignored.
            this.wideBandDataLineList.Remove(testDataLine);
        }

		/// <summary>
		/// This method clears the WideBandAbsorbance list
		/// </summary>
		public void ClearAllWideBand()
		{
            this.wideBandDataLineList.Clear();
		}

		/// <summary>
		/// This method clears a side data for a WideBandAbsorbance both, left or right side 
		/// </summary>
		/// <param name="side"></param>
		public void ClearWideBandSideData(EarSide side)
		{
			// Matches are collected first and removed in a second loop, because removing from
			// wideBandDataLineList while enumerating it would throw. Only exact side matches are
			// removed, so EarSide.Both removes lines tagged Both, not all lines.
			List<WideBandAbsorbanceTestDataLine> oldTestDataLineList = new List<WideBandAbsorbanceTestDataLine>();

            foreach (WideBandAbsorbanceTestDataLine dataLine in wideBandDataLineList)
			{
				if (side == dataLine.EarSide)
				{
					oldTestDataLineList.Add(dataLine);
				}
			}

            foreach (WideBandAbsorbanceTestDataLine oldDataLine in oldTestDataLineList)
			{
                wideBandDataLineList.Remove(oldDataLine);
			}

		}

        /// <summary>
        /// This method returns a WideBandAbsorbanceTestDataLine by the specified index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public WideBandAbsorbanceTestDataLine GetWideBandTestDataLine(int index)
		{
            // Returns null rather than throwing for an index outside 0 to Count-1.
            if (index >= 0 && index < wideBandDataLineList.Count)
			{
                return wideBandDataLineList[index];
			}
			return null;
		}

        public WideBandAbsorbanceTestDataLine GetLastWideBandDataLine()
		{
           
			   
               // Null when no line has been added yet.
               if (this.wideBandDataLineList.Count >0)
               {
				return this.wideBandDataLineList[this.wideBandDataLineList.Count -1];
               }
               return null;
		}

		/// <summary>
		/// This method retrieves the WideBand Test Lines which have the specified EarSide.
		/// </summary>
		/// <param name="side"> side to get </param>
		/// <returns>WideBand Test lines which are needed.</returns>
        public List<WideBandAbsorbanceTestDataLine> GetWideBandTestDataLine(EarSide side)
		{
            List<WideBandAbsorbanceTestDataLine> resultList = new List<WideBandAbsorbanceTestDataLine>();
            foreach (WideBandAbsorbanceTestDataLine dataLine in wideBandDataLineList)
			{
				// Both selects every line whatever its own side; any other value needs an exact
				// match.
				if (side == EarSide.Both)
				{
					resultList.Add(dataLine);
				}
				else if (side == dataLine.EarSide)
				{
					resultList.Add(dataLine);
				}
			}
			return resultList;
		}

		/// <summary>
		/// This method retrieves the WideBand Test lines which have the specified EarSide and are selected by the user
		/// </summary>
		/// <param name="side"> side to get </param>
		/// <returns>WideBand Test Line which is needed.</returns>
        public WideBandAbsorbanceTestDataLine GetWideBandTestDataLineEarSide(EarSide side)
		{
            // Returns the first line in list order that is on the requested side and selected, or
            // null; unlike the list lookup above, Both here matches only lines tagged Both.
            foreach (WideBandAbsorbanceTestDataLine dataLine in wideBandDataLineList)
			{
				if (side == dataLine.earSide && dataLine.IsSelected())
				{
					return dataLine;
				}
			}
			return null;
		}


        /// <summary>
        /// Returns the live list, so callers that add or remove through it change this object's
        /// data.
        /// </summary>
        public List<WideBandAbsorbanceTestDataLine> WideBandTestDataLineList
		{
			get { return wideBandDataLineList; }
		}

		/// <summary>
		/// Passes the test type to the base class; LoadFromXML later overwrites Testtype from the
		/// XML.
		/// </summary>
		public WideBandAbsorbanceTestData(TestType type)
			: base(type)
		{ }

        public WBAExampleCondition ExampleConditionLeft
		{
			get { return this.exampleConditionLeft; }
			set { this.exampleConditionLeft = value; }
		}

        public WBAExampleCondition ExampleConditionRight
		{
			get { return this.exampleConditionRight; }
			set { this.exampleConditionRight = value; }
		}

        public WBAExampleCondition ExampleConditionLeftTemporary
		{
			get { return this.exampleConditionLeftTemp; }
			set { this.exampleConditionLeftTemp = value; }
		}

        public WBAExampleCondition ExampleConditionRightTemporary
		{
			get { return this.exampleConditionRightTemp; }
			set { this.exampleConditionRightTemp = value; }
		}

        public override void LoadFromXML(XmlElement element)
        {
            // The list is cleared before validation, so even an invalid element leaves the object
            // with no lines.
            wideBandDataLineList.Clear();
            
            if (element == null || element.Name != "Test")
            {
                throw new Exception("Invalid input");

            }
            // The test type is the name of the first child under Settings/TypeSettings, matching
            // the element SaveToXML creates from testSettings.Testtype; a name that is not a
            // TestType member makes Enum.Parse throw.
            this.Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]").Name);
            exampleConditionLeft = XmlHelper.ReadValue<WBAExampleCondition>(element, "Settings/ExampleConditionLeft", WBAExampleCondition.NACondition);
            exampleConditionRight = XmlHelper.ReadValue<WBAExampleCondition>(element, "Settings/ExampleConditionRight", WBAExampleCondition.NACondition);
            exampleConditionLeftTemp = XmlHelper.ReadValue<WBAExampleCondition>(element, "Settings/ExampleConditionLeftTemporary", WBAExampleCondition.NACondition);
            exampleConditionRightTemp = XmlHelper.ReadValue<WBAExampleCondition>(element, "Settings/ExampleConditionRightTemporary", WBAExampleCondition.NACondition);

            // Each RecordedData node gets a fresh settings object, loaded from the whole Test
            // element rather than from that node.
            XmlNodeList dataList = XmlHelper.SelectNodes(element, "Data/RecordedData");
            if (dataList.Count > 0)
            {
                foreach (XmlNode nextChild in dataList)
                {
                    if (Testtype == TestType.WIDE_BAND_ABSORBANCE)
                    {
                        // For any other test type, testSettings keeps whatever it held before.
                        this.testSettings = new ImpSettingsData.WideBandAbsorbanceSettings();
                    }
                    else if (Testtype == TestType.WIDE_BAND_TYMPANOGRAM)
                    {
                        this.testSettings = new WideBandTympanometrySettings();
                    }

                    if (this.testSettings != null)
                    {
                        this.testSettings.TestName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
                        this.testSettings.LoadFromXML(element);
                    }


                    // Every Measured child becomes a line, and each line copies its age category
                    // onto the settings, so the last loaded line decides the final AgeCategory.
                    foreach (XmlElement nextElement in XmlHelper.SelectNodes((XmlElement)nextChild, "Measured"))
                    {
                        WideBandAbsorbanceTestDataLine newDoNDataLine = new WideBandAbsorbanceTestDataLine();
                        if (newDoNDataLine != null)
                        {
                            newDoNDataLine.LoadFromXML(nextElement);
                        }
                        if (newDoNDataLine != null)
                        {
                            wideBandDataLineList.Add(newDoNDataLine);
                            ((ImpSettingsData.WideBandAbsorbanceSettings)this.testSettings).AgeCategory = newDoNDataLine.WBAResultData.MeasuredAgeCategory;
                        }
                    }

                }
            }
            else
            {
                
				// With no recorded data, settings are still created and loaded, so the test name
				// and options are restored without any lines.
				if (Testtype == TestType.WIDE_BAND_ABSORBANCE)
				{
					this.testSettings = new ImpSettingsData.WideBandAbsorbanceSettings();
				}
                else if (Testtype == TestType.WIDE_BAND_TYMPANOGRAM)
				{
				   this.testSettings = new WideBandTympanometrySettings();
				}

                if (this.testSettings != null)
                {
                    this.testSettings.TestName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
                    this.testSettings.LoadFromXML(element);
                }
               
            }
        }

        /// <summary>
        /// This method saves this test data to a XmlElement
        /// </summary>
        /// <param name="parent"></param>
        public override void SaveToXML(XmlElement parent)
        {
            // Data/RecordedData is created first, whether or not settings exist, so the saved
            // layout always contains it.
            XmlElement dataList = XmlHelper.AddElement(XmlHelper.AddElement(parent, "Data"), "RecordedData");

            // Settings are written only when a settings object and its testView exist; otherwise
            // an empty TestName is written and no Settings element.
            if (this.testSettings != null && this.testSettings.testView != null)
            {
				XmlHelper.AddElement(parent, "TestName", this.testSettings.TestName);
                XmlElement settingsList = XmlHelper.AddElement(parent, "Settings");
                XmlElement settingList = XmlHelper.AddElement(XmlHelper.AddElement(settingsList, "TypeSettings"),
                    testSettings.Testtype.ToString());
                this.testSettings.SaveSettingsToXML(settingList);
                XmlHelper.WriteValue(settingsList, "ExampleConditionLeft", this.exampleConditionLeft);
                XmlHelper.WriteValue(settingsList, "ExampleConditionRight", this.exampleConditionRight);
                XmlHelper.WriteValue(settingsList, "ExampleConditionLeftTemporary", this.exampleConditionLeft);
                XmlHelper.WriteValue(settingsList, "ExampleConditionRightTemporary", this.exampleConditionRight);


                // A copy of the finished Settings element is also placed inside RecordedData, next
                // to the Measured lines.
                dataList.AppendChild((settingsList.Clone()));
            }
            else { XmlHelper.AddElement(parent, "TestName", ""); }
            // Lines that are not selected are left out of the saved data.
            foreach (WideBandAbsorbanceTestDataLine nextDoNDataLine in wideBandDataLineList)
            {
                if (nextDoNDataLine.IsSelected())
                {
                    XmlElement dataLine = XmlHelper.AddElement(dataList, "Measured");
                    nextDoNDataLine.SaveToXML(dataLine);
                }
            }
        }

        /// <summary>
        /// This method sets the current conditions in tempauary properties without any validation
        /// It is used to save the conditions on a restart
        /// </summary>
        /// <param name="parent"></param>
        public override void SaveTempToXML(XmlElement parent)
        {
            // A null parent writes nothing.
            if (parent != null)
            {
            // Existing temporary entries are removed first and then rewritten from
            // exampleConditionLeft and exampleConditionRight, not from the temporary fields.
            XmlElement leftTemporaryElement = XmlHelper.SelectSingleNode(parent, "ExampleConditionLeftTemporary");
            if (leftTemporaryElement != null)
            {
                parent.RemoveChild(leftTemporaryElement);
            }
            XmlElement rightTemporaryElement = XmlHelper.SelectSingleNode(parent, "ExampleConditionRightTemporary");
            if (rightTemporaryElement != null)
            {
                parent.RemoveChild(rightTemporaryElement);
            }

            XmlHelper.WriteValue(parent, "ExampleConditionLeftTemporary", this.exampleConditionLeft);
            XmlHelper.WriteValue(parent, "ExampleConditionRightTemporary", this.exampleConditionRight);
            }
      
        }



		/* DEBUG OPTION: SAVE THE TEST DATA INSIDE A FILE FOR FUTURE ANALYSIS */
		public override void SaveResearchData(string dateString, SELDAVEX.Common.DatabaseInterface.IPatient client)
		{
		
			
			String fileName;
			
			// Files go into a fixed folder, which is created on first use.
			if (!System.IO.Directory.Exists(@"c:\WBT") )
			{
				System.IO.Directory.CreateDirectory(@"c:\WBT");
			}
		
			for (int i = 0; i < wideBandDataLineList.Count; i++)
				
			{
				// The name combines ear side and dateString with ':' and '-' replaced by '_', so
				// the text is usable both as a file name and as the variable prefix written inside
				// the file.
				fileName = "WBA_" + GetWideBandTestDataLine(i).EarSide.ToString(); 
				fileName += "_" + dateString;
				fileName = fileName.Replace(":", "_");
				fileName = fileName.Replace("-", "_");
				
				// Append is false, so an existing file with the same name is overwritten.
				System.IO.StreamWriter sw = new System.IO.StreamWriter(@"c:\WBT\File_"+ fileName + ".m", false);
				// en-US formatting writes decimals with a dot regardless of the machine's culture.
				System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
	            int j;
				int n=GetWideBandTestDataLine(i).WBAResultData.DataList.Count;
				var clientBirth=client.BirthDate;
				
				// The file holds three assignments: the ear side as a quoted string, then FREQ
				// from the X values and ABS from the Y values, each as a bracketed list.
				sw.WriteLine(fileName + ".EAR_SIDE = '" + GetWideBandTestDataLine(i).EarSide.ToString()+"'");
				
				sw.Write(fileName + ".FREQ = [");
				
				// Writes every value except the last, each followed by a comma and a line break;
				// the last value is written separately so it can close the bracket with "];".
				for (j=0;j<(n-1);j++)
				sw.WriteLine(GetWideBandTestDataLine(i).WBAResultData.DataList[j].X.ToString(culture) + ", ");	

				sw.Write(GetWideBandTestDataLine(i).WBAResultData.DataList[n-1].X.ToString(culture) + "];\n");	

				sw.Write(fileName + ".ABS = [");
				
				for (j=0;j<(n-1);j++)
				sw.WriteLine(GetWideBandTestDataLine(i).WBAResultData.DataList[j].Y.ToString(culture) + ", ");	

				sw.Write(GetWideBandTestDataLine(i).WBAResultData.DataList[n-1].Y.ToString(culture) + "];\n");	
				
											
				
			 sw.Close();
             
			}
		
        }
		


	}
}
