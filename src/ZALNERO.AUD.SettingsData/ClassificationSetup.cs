/*
 * Keeps a list of named classification bands, each an integer Min-to-Max range with an ARGB
 * colour, plus a show flag, in two copies: the live list setupData and the edit list
 * setupDataClone. The public constructor fills the live list from an XML element's child
 * attributes, or from seven built-in bands when the element is null, and then copies it to the
 * edit side. ApplyData(true) moves edits into the live data and ApplyData(false) discards them.
 * SaveDataXML commits and then writes the live list in the attribute form the constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.AUD.AUDCommon.Properties;

namespace ZALNERO.AUD.SettingsData
{
    public class ClassificationSetup
    {
       
        private bool isshowen;
        /// <summary>
        /// In both branches the value returned equals overwrite, so reading IsShowen gives
        /// Overwrite; the setter writes only isshowen, which CloneData, DataFromClone and
        /// SaveDataXML use.
        /// </summary>
        public bool IsShowen
        {
            get
            {
                if (isshowen != overwrite)
                    return overwrite;
                else
                return isshowen;
            }
            set { isshowen = value; }

        }
        private bool isshowenClone;
        public bool IsShowenClone
        {
            get { return isshowenClone; }
            set { isshowenClone = value; }
        }
        /// <summary>
        /// Set only by the constructor's Show attribute, the Overwrite property or Clone; CloneData
        /// and DataFromClone leave it untouched.
        /// </summary>
        private bool overwrite;
        public bool Overwrite
        {  
            get {
                return overwrite; }
            set { overwrite = value; }

        }
        public List<ClassificationSetupItem> setupData = new List<ClassificationSetupItem>();
      
        /// <summary>
        /// After CloneData or DataFromClone its items are objects separate from setupData's, so
        /// edits here stay out of the live list until ApplyData(true).
        /// </summary>
        public List<ClassificationSetupItem> setupDataClone = new List<ClassificationSetupItem>();

        public delegate void NotifyDataChanged();

        private ClassificationSetup()
        {

        }

        public ClassificationSetup(XmlElement parent)
        {
            if (parent != null)
            {
                // The Show value sets overwrite and then, through the setter, isshowen, so both
                // start equal.
                IsShowen = overwrite = Convert.ToBoolean(parent.GetAttribute("Show"));
                setupData.Clear();
                XmlNodeList listOfClassificationValues = parent.ChildNodes;
                for (int i = 0; i < listOfClassificationValues.Count; i++)
                {
                    XmlAttributeCollection classValue = listOfClassificationValues[i].Attributes;
                    // Each child node needs Name, Max, Min and Argb attributes; Argb is parsed as
                    // a signed decimal int, the form SaveDataXML writes.
                    setupData.Add(new ClassificationSetupItem(classValue["Name"].Value,
                        Convert.ToInt32(classValue["Max"].Value),
                        Convert.ToInt32(classValue["Min"].Value),
                        Convert.ToInt32(classValue["Argb"].Value)));                  
                }
                CloneData();
            }
            else
            {
                LoadDefaultValues();
                CloneData();
            }           
           
        }
        public void LoadDefaultValues()
        {
            setupDataClone.Clear();
            // Bands chain end to start: this one spans -10 to 15 and the next starts at 15, each
            // Min equal to the previous Max. unchecked lets a 0xFF... literal above int.MaxValue
            // become a negative int.
            setupDataClone.Add(new ClassificationSetupItem(Resources.ClassificationArea1Normal, 15, -10, unchecked((int)0xFF9E9AC4)));
            setupDataClone.Add(new ClassificationSetupItem(Resources.ClassificationArea2Slight, 25, 15, unchecked((int)0xFF93AED3)));
            setupDataClone.Add(new ClassificationSetupItem(Resources.ClassificationArea3Mild, 40, 25, unchecked((int)0xFF9EC4E2)));
            setupDataClone.Add(new ClassificationSetupItem(Resources.ClassificationArea4Moderate, 55, 40, unchecked((int)0xFF9DD2DA)));
            setupDataClone.Add(new ClassificationSetupItem(Resources.ClassificationArea5ModeratelySevere, 70, 55, unchecked((int)0xFF77C3CE)));
            setupDataClone.Add(new ClassificationSetupItem(Resources.ClassificationArea6Severe, 90, 70, unchecked((int)0xFF65BBB3)));
            setupDataClone.Add(new ClassificationSetupItem(Resources.ClassificationArea7Profound, 120, 90, unchecked((int)0xFF65B9A3)));
            // The List constructor copies references, so both lists share the same seven items
            // until CloneData or DataFromClone rebuilds one of them; the null-parent constructor
            // calls CloneData right after.
            setupData = new List<ClassificationSetupItem>(setupDataClone);       
        }
        /// <summary>
        /// Commits the edit copy into the live data, then writes the live data, so edits still
        /// pending are in this save.
        /// </summary>
        public void SaveDataXML(XmlElement parent)
        {
            ApplyData(true);
            XmlElement classificationElement;
            classificationElement = XmlHelper.AddElement(parent, "ClassificationsAreas");
            // Writes isshowen, the committed flag, not the IsShowen getter, which returns
            // overwrite.
            classificationElement.SetAttribute("Show", isshowen.ToString());
            foreach (ClassificationSetupItem classificationValue in setupData)
            {
                XmlElement classElement;
                classElement = XmlHelper.AddElement(classificationElement, "ClassificationsValue");
                classElement.SetAttribute("Argb", classificationValue.Color.ToString());
                classElement.SetAttribute("Max", classificationValue.Max.ToString());
                classElement.SetAttribute("Min", classificationValue.Min.ToString());
                classElement.SetAttribute("Name", classificationValue.Name);
            }

        }
        /// <summary>
        /// true copies the edit list and flag over the live ones; false discards edits by copying
        /// the live ones over the edit side.
        /// </summary>
        public void ApplyData(bool ok)
        {
            if (ok)
            {
                DataFromClone();
            }
            else
            {
                CloneData();
            }         
        }
        /// <summary>
        /// Builds new item objects rather than copying references, so later edits to setupDataClone
        /// items leave setupData items as they were.
        /// </summary>
        private void CloneData()
        {
            setupDataClone.Clear();
            isshowenClone = isshowen;
            for (int i= 0; i < setupData.Count;i ++)
            {                  
                setupDataClone.Add(new ClassificationSetupItem(setupData[i].Name, setupData[i].Max, setupData[i].Min, setupData[i].Color));
            }            
        }
        private void DataFromClone()
        {          
            setupData.Clear();
            isshowen = isshowenClone;
            for (int i = 0; i < setupDataClone.Count; i++)
            {
                setupData.Add(new ClassificationSetupItem(setupDataClone[i].Name, setupDataClone[i].Max, setupDataClone[i].Min, setupDataClone[i].Color));
            }
        }

        /// <summary>
        /// Deep copy: both lists get fresh items. Copying IsShowen passes the getter's value, which
        /// is overwrite, into the copy's isshowen.
        /// </summary>
        internal ClassificationSetup Clone()
        {
            ClassificationSetup copy = new ClassificationSetup();
            copy.IsShowen = IsShowen;
            copy.IsShowenClone = IsShowenClone;
            copy.Overwrite = Overwrite;
            foreach (ClassificationSetupItem classificationValue in setupData)
            {
                copy.setupData.Add(new ClassificationSetupItem(classificationValue.Name, classificationValue.Max, classificationValue.Min, classificationValue.Color));    
            }

            foreach (ClassificationSetupItem classificationValue in setupDataClone)
            {
                copy.setupDataClone.Add(new ClassificationSetupItem(classificationValue.Name, classificationValue.Max, classificationValue.Min, classificationValue.Color));
            }

            return copy;
        }
    }

    /// <summary>
    /// One band: Name, the Min and Max bounds, and Color as a packed ARGB int kept and written as a
    /// signed decimal.
    /// </summary>
    public class ClassificationSetupItem
    {
        public string Name = "";
        public Int32 Max;
        public Int32 Min;
        public int Color;


        public ClassificationSetupItem(string Name, Int32 MaxValue, Int32 MinValue, int Color)
        {
            this.Name = Name;
            this.Max = MaxValue;
            this.Min = MinValue;
            this.Color =Color;           
        }
    }
}
