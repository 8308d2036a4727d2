/*
 * Scores a measured wideband response against stored reference statistics, giving a low, medium or
 * high risk band for one condition. Instance() builds the single holder, whose constructor parses
 * an embedded XML resource into one WBAPredictorData per age category and condition.
 * CalculatePrediction looks that record up with GetPredictorData and matches each measured
 * frequency to the nearest reference frequency. It then multiplies normal densities of the
 * measured absorbance, admittance magnitude and phase under both the norm and the condition
 * statistics. The ratio of the condition totals to the norm totals picks the risk band.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

using MathNet.Numerics.Statistics;
using MathNet.Numerics.LinearAlgebra.Double;

namespace ImpCommon
{
    /// <summary>
    /// One reference record for an age category and condition. Every list is indexed by position,
    /// so entry i of each Norm_ and Condition_ list belongs to Frequencies[i].
    /// </summary>
    public class WBAPredictorData
    {
        public List<double> Frequencies = new List<double>();

        public List<double> Norm_ErMean = new List<double>();
        public List<double> Norm_ErStdDeviation = new List<double>();
        public List<double> Norm_yMagMean = new List<double>();
        public List<double> Norm_yMagStdDeviation = new List<double>();
        public List<double> Norm_yPhaseMean = new List<double>();
        public List<double> Norm_yPhaseStdDeviation = new List<double>();

        public List<double> Condition_ErMean = new List<double>();
        public List<double> Condition_ErStdDeviation = new List<double>();
        public List<double> Condition_yMagMean = new List<double>();
        public List<double> Condition_yMagStdDeviation = new List<double>();
        public List<double> Condition_yPhaseMean = new List<double>();
        public List<double> Condition_yPhaseStdDeviation = new List<double>();

        public AgeCategory Age;
        public WBCondition Condition;

        public void Write()
        {
            for (int i = 0; i < Frequencies.Count; i++)
            {
            }
        }
    }
    public sealed class WBAPredictorDataHolder
    {
        List<WBAPredictorData> predictorDataList = new List<WBAPredictorData>();

        /// <summary>
        /// Volatile so that the unlocked null check in Instance() sees the reference only after
        /// construction has completed.
        /// </summary>
        private static volatile WBAPredictorDataHolder wbapredDataHolder = null;
        private static object syncRoot = new object();

        private WBAPredictorDataHolder()
        {
            LoadFromXMlFile();
        }

        public static WBAPredictorDataHolder Instance()
        {
            // We lock the object, for thread safety
            if (wbapredDataHolder == null)
            {
                lock (syncRoot)
                {
                    // Create a new instance.
                    if (wbapredDataHolder == null)
                        wbapredDataHolder = new WBAPredictorDataHolder();
                }
            }
            // Just return the instance.
            return wbapredDataHolder;
        }

        /// <summary>
        /// amplData, phaseData and yAdmittanceData must hold one entry per point in the same order.
        /// A shorter phase or admittance list, or reference lists shorter than Frequencies, throws
        /// inside the try and yields Undefined. An empty amplData leaves every product at 1.0, so
        /// the ratio is 3/3 = 1 and the result is MediumRisk.
        /// </summary>
        public PredictorResult CalculatePrediction(List<XYPoint> amplData, List<double> phaseData, List<double> yAdmittanceData, AgeCategory age, WBCondition condition)
        {
            PredictorResult predResult = PredictorResult.Undefined;

            // Each product starts at 1.0 and gathers one normal-density factor per measured point.
            double p1_amplErrorDistr_Norm = 1.0;
            double p1_amplErrorDistr_Condition = 1.0;
            double p2_phaseErrorDistr_Norm = 1.0;
            double p2_phaseErrorDistr_Condition = 1.0;

            double p3_yMagDistr_Norm = 1.0;
            double p3_yMagDistr_Condition = 1.0;

            WBAPredictorData prediData;
            prediData = this.GetPredictorData(age, condition);

            // With no record for this age and condition there are no statistics to compare
            // against, so the result stays Undefined.
            if (prediData == null)
                predResult = PredictorResult.Undefined;
            else
            {
                double pRescaleFactor;
                double LL;
                double LLratio;

                try
                {
                    // j carries over between points, so each search starts at the previous match
                    // and only moves forward. It finds the nearest reference frequency only when
                    // both the amplData X values and Frequencies rise.
                    int j = 0;
                    for (int i = 0; i < amplData.Count; i++)
                    {
                        double diff = double.MaxValue;


                        // The search stops at the first reference frequency no closer than the
                        // best so far and steps j back to that best. For example, with Frequencies
                        // 250, 500, 1000 and a point at 480 Hz, k=0 gives 230, k=1 gives 20 and
                        // k=2 gives 520, so j ends at 1.
                        for (int k = j; k < prediData.Frequencies.Count; k++)
                        {
                            if (Math.Abs(amplData[i].X - prediData.Frequencies[k]) < diff)
                            {
                                diff = Math.Abs(amplData[i].X - prediData.Frequencies[k]);
                                j = k;
                            }
                            else
                            {
                                // If the loop ends without finding a growing distance, j keeps
                                // the last visited index, which is then the closest one.
                                j = k - 1;
                                break;
                            }
                        }

                        // Normal density exp(-(x-mean)^2 / (2 sd^2)) / sqrt(2 pi sd^2) of the
                        // measured absorbance under the norm and the condition statistics at the
                        // matched frequency j.
                        p1_amplErrorDistr_Norm *= Math.Exp(-1 * Math.Pow((amplData[i].Y - prediData.Norm_ErMean[j]), 2) / (2 * Math.Pow(prediData.Norm_ErStdDeviation[j], 2))) / (Math.Sqrt(2 * Math.PI * Math.Pow(prediData.Norm_ErStdDeviation[j], 2)));
                        p1_amplErrorDistr_Condition *= Math.Exp(-1 * Math.Pow((amplData[i].Y - prediData.Condition_ErMean[j]), 2) / (2 * Math.Pow(prediData.Condition_ErStdDeviation[j], 2))) / (Math.Sqrt(2 * Math.PI * Math.Pow(prediData.Condition_ErStdDeviation[j], 2)));

                        // Admittance values are divided by 1000 before being compared with the
                        // yMag statistics.
                        p3_yMagDistr_Norm *= Math.Exp(-1 * Math.Pow((yAdmittanceData[i] / 1000.0 - prediData.Norm_yMagMean[j]), 2) / (2 * Math.Pow(prediData.Norm_yMagStdDeviation[j], 2))) / (Math.Sqrt(2 * Math.PI * Math.Pow(prediData.Norm_yMagStdDeviation[j], 2)));
                        p3_yMagDistr_Condition *= Math.Exp(-1 * Math.Pow((yAdmittanceData[i] / 1000.0 - prediData.Condition_yMagMean[j]), 2) / (2 * Math.Pow(prediData.Condition_yMagStdDeviation[j], 2))) / (Math.Sqrt(2 * Math.PI * Math.Pow(prediData.Condition_yMagStdDeviation[j], 2)));

                        // Phase arrives in degrees and is converted to radians, so 180 becomes pi.
                        double phase = phaseData[i] / 360.0 * 2 * Math.PI;
                        // Takes the shorter way round the circle. A phase of 350 degrees (6.109
                        // rad) against a mean of 0.1 rad differs by 6.009 directly but by 0.274
                        // after subtracting 2 pi, so 0.274 is used.
                        double ph1 = Math.Min(Math.Abs(phase - prediData.Norm_yPhaseMean[j]), Math.Abs(Math.Abs(phase - prediData.Norm_yPhaseMean[j]) - 2 * Math.PI));
                        double ph2 = Math.Min(Math.Abs(phase - prediData.Condition_yPhaseMean[j]), Math.Abs(Math.Abs(phase - prediData.Condition_yPhaseMean[j]) - 2 * Math.PI));

                        p2_phaseErrorDistr_Norm *= Math.Exp(-1 * Math.Pow(ph1, 2) / (2 * Math.Pow(prediData.Norm_yPhaseStdDeviation[j], 2))) / (Math.Sqrt(2 * Math.PI * Math.Pow(prediData.Norm_yPhaseStdDeviation[j], 2)));
                        p2_phaseErrorDistr_Condition *= Math.Exp(-1 * Math.Pow(ph2, 2) / (2 * Math.Pow(prediData.Condition_yPhaseStdDeviation[j], 2))) / (Math.Sqrt(2 * Math.PI * Math.Pow(prediData.Condition_yPhaseStdDeviation[j], 2)));
                    }
                }
                catch
                {
                    // Any exception from the loop, such as an index past the end of a list,
                    // becomes Undefined instead of reaching the caller.
                    return PredictorResult.Undefined;
                }
                // The three products of each side are added together, and the condition total is
                // divided by the norm total.
                LL = p1_amplErrorDistr_Norm + p3_yMagDistr_Norm + p2_phaseErrorDistr_Norm;
                LLratio = (p1_amplErrorDistr_Condition + p3_yMagDistr_Condition + p2_phaseErrorDistr_Condition)/LL;
                
                pRescaleFactor = 1.5;

                // With a factor of 1.5, a ratio above 1.5 gives HighRisk, one below 1/1.5 (about
                // 0.667) gives LowRisk, and anything between gives MediumRisk. For example, a
                // condition total of 0.9 against a norm total of 0.5 gives 1.8 and HighRisk.
                if (LLratio > pRescaleFactor)
                    predResult = PredictorResult.HighRisk;
                else if (LLratio < (1 / pRescaleFactor))
                    predResult = PredictorResult.LowRisk;
                else
                    predResult = PredictorResult.MediumRisk;
            }
            return predResult;
        }

        /// <summary>
        /// Returns the held list itself, not a copy.
        /// </summary>
        public List<WBAPredictorData> WBAPredictorData
        {
            get
            {
                return predictorDataList;
            }
        }

        /// <summary>
        /// Linear search returning the first record whose condition and age both match, or null
        /// when none does.
        /// </summary>
        public WBAPredictorData GetPredictorData(AgeCategory category, WBCondition condition)
        {
            foreach (WBAPredictorData pData in this.predictorDataList)
            {
                if (pData.Condition == condition && pData.Age == category)
                    return pData;
            }
            return null;
        }
        
        /// <summary>
        /// Exceptions from loading or parsing are swallowed. Records added before a failure remain,
        /// and an empty list makes every prediction Undefined.
        /// </summary>
        private void LoadFromXMlFile()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(ImpCommon.Properties.Resources.WBAPredictorData);
                this.ParseXmlFile(doc);
            }
            catch
            {
            }
        }
        /// <summary>
        /// For each PredictorData element, reads the age and condition attributes. It then fills
        /// Frequencies and the Norm_ lists from NormData/FrequencyData, and the Condition_ lists
        /// from ConditionData/FrequencyData.
        /// </summary>
        void ParseXmlFile(XmlDocument doc)
        {
            if (doc == null)
                return;

            XmlNodeList predictorNodes = ZALNERO.Common.XmlTools.XmlHelper.SelectNodes(doc.DocumentElement, "PredictorData");
            foreach (XmlElement node in predictorNodes)
            {
                WBAPredictorData predData = new WBAPredictorData();

                string ageString = node.GetAttribute("AgeCategory");
                // Enum.Parse throws on an attribute that names no member, ending the whole parse
                // in the catch of LoadFromXMlFile. The record being built is then never added,
                // because the add comes only after both sections are read.
                AgeCategory age = (AgeCategory)Enum.Parse(typeof(AgeCategory), ageString);

                string conditionString = node.GetAttribute("Condition");
                WBCondition condition = (WBCondition)Enum.Parse(typeof(WBCondition), conditionString);

                XmlNodeList normNodes = ZALNERO.Common.XmlTools.XmlHelper.SelectNodes(ZALNERO.Common.XmlTools.XmlHelper.SelectSingleNode(node, "NormData"), "FrequencyData");

                predData.Age = age;
                predData.Condition = condition;

                foreach (XmlElement el in normNodes)
                {
                    double freq = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "Frequency", 0.0);
                    double erMean = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "ERMean", 0.0);
                    double erStd = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "ERStd", 0.0);

                    double yMagMean = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "YMagMean", 0.0);
                    double yMagStd = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "YMagStd", 0.0);

                    double yPhaseMean = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "YPhaseMean", 0.0);
                    double yPhaseStd = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "YPhaseStd", 0.0);

                    predData.Frequencies.Add(freq);
                    predData.Norm_ErMean.Add(erMean);
                    predData.Norm_ErStdDeviation.Add(erStd);
                    predData.Norm_yMagMean.Add(yMagMean);
                    predData.Norm_yMagStdDeviation.Add(yMagStd);
                    predData.Norm_yPhaseMean.Add(yPhaseMean);
                    predData.Norm_yPhaseStdDeviation.Add(yPhaseStd);                    

                }

                // Condition entries carry no frequency of their own and are matched to Frequencies
                // purely by order, so ConditionData must list the same frequencies in the same
                // order as NormData.
                XmlNodeList conditionNodes = ZALNERO.Common.XmlTools.XmlHelper.SelectNodes(ZALNERO.Common.XmlTools.XmlHelper.SelectSingleNode(node, "ConditionData"), "FrequencyData");
                
                foreach (XmlElement el in conditionNodes)
                {
                    double erMean = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "ERMean", 0.0);
                    double erStd = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "ERStd", 0.0);

                    double yMagMean = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "YMagMean", 0.0);
                    double yMagStd = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "YMagStd", 0.0);

                    double yPhaseMean = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "YPhaseMean", 0.0);
                    double yPhaseStd = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "YPhaseStd", 0.0);
                    
                    predData.Condition_ErMean.Add(erMean);
                    predData.Condition_ErStdDeviation.Add(erStd);
                    predData.Condition_yMagMean.Add(yMagMean);
                    predData.Condition_yMagStdDeviation.Add(yMagStd);
                    predData.Condition_yPhaseMean.Add(yPhaseMean);
                    predData.Condition_yPhaseStdDeviation.Add(yPhaseStd);
                }

                this.predictorDataList.Add(predData);
            }
        }

        /// <summary>
        /// Display name for a condition, mixing fixed English text with localized resource strings.
        /// MiddleEarEffusion and Fluid share one name, and Undefined or any unmatched value gets
        /// the fallback text.
        /// </summary>
        public string PredictorName(WBCondition condition)
        {
            string name = "";
            switch (condition)
            {                
                case WBCondition.NormDataMatch:
                    name = "Norm data match";
                    break;
                case WBCondition.ConductiveHearingLoss:
                    name = "Conductive hearing loss";
                    break;
                case WBCondition.MiddleEarDysfunction:
                    name = "Midle ear dysfunction";
                    break;
                case WBCondition.Perforation:
                    name = Properties.Resources.stringPerforation;
                    break;
                case WBCondition.Otosclerosis:
                    name = Properties.Resources.stringOtosclerosis;
                    break;
                case WBCondition.MiddleEarEffusion:
                case WBCondition.Fluid:
                    name = Properties.Resources.stringMEEffusion;
                    break;
                case WBCondition.Disarticulation:
                    name = "Disarticulation";
                    break;
                case WBCondition.Undefined:
                default:
                    name = "No avaliable predictors";
                    break;
            }
            return name;
        }
    }
}
