/*
 * Keeps one shared list of calibration verification results, each a date string, a pass flag and
 * an integer value, mirrored in an XML file in the suite data folder. Instance lazily builds the
 * single object, whose constructor reads any existing file through Load, which turns each record
 * element into a CalibrationVerificationResultData. SaveResult adds a record to both the list and
 * the in-memory document and then rewrites the whole file, so list and file stay in step while all
 * writes go through it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    public class CalibrationVerificationData
    {
        /// <summary>
        /// Volatile so that a thread passing the unlocked null check in Instance sees a fully built
        /// object rather than a partly initialized one.
        /// </summary>
        private static volatile CalibrationVerificationData instance;
        private List<CalibrationVerificationResultData> resultDataList = new List<CalibrationVerificationResultData>(10);
        private XmlDocument vcDocument;
        private string suiteDataPath;
        private string calibrationVerificationFilePath;

        /// <summary>
        /// The file name is appended directly, so SuiteDataPath must end with a path separator;
        /// when no file exists the document starts empty and the file is first written by
        /// SaveResult.
        /// </summary>
        private CalibrationVerificationData()
        {
            suiteDataPath = ImpCommon.ImpDefaultValues.SuiteDataPath;
            calibrationVerificationFilePath = suiteDataPath + "calibrationVerification.xml";
            
            if (File.Exists(calibrationVerificationFilePath))
            {
                vcDocument = XmlHelper.CreateDocument("calibrationVerification");
                resultDataList.Clear();
                this.Load();
            }
            else
            {
                vcDocument = XmlHelper.CreateDocument("calibrationVerification");
            }
        }

        /// <summary>
        /// Returns the live list itself, not a copy, so a caller that changes it changes what all
        /// later callers see.
        /// </summary>
        public List<CalibrationVerificationResultData> GetResultDataList()
        {
            return resultDataList;
        }

        /// <summary>
        /// XmlDocument.Load replaces the document's content with the file, then one result per
        /// matching child of the root is appended, in file order.
        /// </summary>
        public void Load()
        {
            vcDocument.Load(calibrationVerificationFilePath);

            foreach (XmlElement resultDataElement in XmlHelper.SelectNodes(vcDocument.DocumentElement, "CalibrationVerificationResultData"))
            {
                CalibrationVerificationResultData resultData = new CalibrationVerificationResultData();
                resultData.LoadFromXML(resultDataElement);
                resultDataList.Add(resultData);
            }
        }

        /// <summary>
        /// Every call rewrites the complete file, so the time taken grows with the number of stored
        /// results.
        /// </summary>
        public void SaveResult(string date, bool result, int rvalue)
        {
            CalibrationVerificationResultData resultData = new CalibrationVerificationResultData(date, result, rvalue);
            resultDataList.Add(resultData);
            XmlElement resultDataElement = XmlHelper.AddElement(vcDocument.DocumentElement, "CalibrationVerificationResultData");
            resultData.SaveToXML(resultDataElement);
            vcDocument.Save(suiteDataPath + "calibrationVerification.xml");
        }

        private static object syncRoot = new object();

        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists, and the
        /// inner check stops two threads that both saw null from each building one.
        /// </summary>
        public static CalibrationVerificationData Instance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new CalibrationVerificationData();
                }
            }
            return instance;
        }
    }

    public class CalibrationVerificationResultData
    {
        private string date;
        private bool result;
        private int rvalue;

        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        public bool Result
        {
            get { return result; }
            set { result = value; }
        }

        public int Rvalue
        {
            get { return rvalue; }
            set { rvalue = value; }
        }
        public CalibrationVerificationResultData()
        {
        }

        public CalibrationVerificationResultData(string Date, bool Result, int Rvalue)
        {
            date = Date;
            result = Result;
            rvalue = Rvalue;
        }

        public void SaveToXML(XmlElement element)
        {
            if (element == null)
                return;

            XmlHelper.AddElement(element, "Date", date);
            // Written in lower case because XmlConvert.ToBoolean, used by LoadFromXML, accepts
            // "true" and "false" but rejects "True".
            XmlHelper.AddElement(element, "Result", result.ToString().ToLower());
            XmlHelper.AddElement(element, "rValue", rvalue.ToString());
        }

        public void LoadFromXML(XmlElement element)
        {
            if (element == null)
                return;

            // Reads back the three elements that SaveToXML writes, by the same names.
            date = XmlHelper.SelectSingleNode(element, "Date").InnerText;
            result = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(element, "Result").InnerText);
            rvalue = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(element, "rValue").InnerText);
        }
    }
}
