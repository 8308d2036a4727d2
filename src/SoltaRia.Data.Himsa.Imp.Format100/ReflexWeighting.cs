using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{    
    class ReflexWeighting : List<Reflex>
    {
        private readonly string reflexType;

        /// <summary>
        /// Only measurements sharing the first reflex pulse type found for this origin are loaded.
        /// </summary>
        public ReflexWeighting(XmlDocument xmlDoc,string reflextestdata)
        {
            reflexType = reflextestdata;
            var thisisalltheReflexesthatComputersee = GetPulsedOrContinousStimulatedReflexes(xmlDoc, reflextestdata);
            

            if (thisisalltheReflexesthatComputersee != null
                    && thisisalltheReflexesthatComputersee.Count > 0)
            {
                var allreflexes = new List<Reflex>(thisisalltheReflexesthatComputersee.Count);
                foreach (XmlNode node in thisisalltheReflexesthatComputersee)
                {
                    allreflexes.Add(new Reflex(GetTestType(reflextestdata), (XmlElement) node));
                }

                //add found nodes to class
                if (thisisalltheReflexesthatComputersee != null)
                {
                    foreach (XmlNode node in thisisalltheReflexesthatComputersee)
                    {
                        this.Add(new Reflex(GetTestType(reflextestdata), (XmlElement) node));
                    }
                }
            }
        }




        /// <summary>
        /// Finds the measurements of the given type that use the first found reflex pulse type
        /// </summary>
        private XmlNodeList GetPulsedOrContinousStimulatedReflexes(XmlDocument xmlDoc, string reflexTestData)
        {
            var valueFromPulsedContinousKey = GetFirstReflexPulseType(xmlDoc, reflexTestData);
            
            return XmlHelper.SelectNodes(xmlDoc.DocumentElement,
                                       String.Format("//Measured[./XYDataOrigin = '{0}' and ../Settings/TypeSettings/ReflexGrowth/AdvancedReflex/ReflexPulseType='{1}']", reflexTestData,valueFromPulsedContinousKey));
        }

        private string GetFirstReflexPulseType(XmlDocument xmlDoc, string reflexTestData)
        {
            // Takes the pulse type of the first matching measurement in document order.
            var defnode = XmlHelper.SelectNodes(xmlDoc.DocumentElement, $"//ReflexPulseType[../../../../../Measured/XYDataOrigin = '{reflexTestData}' ]");
            if (defnode != null && defnode.Count > 0)
            {
                if (defnode[0]?.InnerText != null)
                    return defnode[0].InnerText;
            }
            return string.Empty;
        }

        private List<Reflex> GetValidReflexesOld()
        {
            var validReflexes = new List<Reflex>();
            
            // At the end of a reflexgrowth session, the last reflex(es) tested ARE
            // VERY likely to be "repeats of already tested one" and that 
            // means they will be the same as "contra 1000 Hz" at the same level.
            // BUT, the noise rejection settings and threshold values on top-most
            // menu-options are NOT sent as part of the "IMPC" structure to (any) 
            // application. That means we can NOT validate by "info in the record"
            // on whether they were detected (yes) using these noise rejection levels
            // and threshold values.
            // All subtests beyond frequency 1k has been omitted already here.
            if (reflexType == "ReflexTestData")
            {
                Reflex previousReflex = null;
                for (int i = 0; i < Count; ++i)
                {
                    if (this[i].ReflexDetected)
                    {
                        if (i > 0 && previousReflex != null && !previousReflex.ReflexDetected && 
                            this[i].Frequency == previousReflex.Frequency)
                        {
                            // Restore contra with same frequency but found above MCL.
                            validReflexes.Add(previousReflex);
                        }
                        
                        validReflexes.Add(this[i]);
                    }

                    // Always store curr as last element.
                    previousReflex = this[i];

                }

            }
            else
                // For decay or latency, do not interfere with the "raw" data, where over Manual20 
                // measurements probably has been omitted earlier in the session (we have no clue).
                validReflexes = this;

            return validReflexes;
        }
        
        private List<Reflex> GetValidReflexes()
        {
            // At the end of a reflexgrowth session, the last reflex(es) tested ARE
            // VERY likely to be "repeats of already tested one" and that 
            // means they will be the same as "contra 1000 Hz" at the same level.
            // BUT, the noise rejection settings and threshold values on top-most
            // menu-options are NOT sent as part of the "IMPC" structure to (any) 
            // application. That means we can NOT validate by "info in the record"
            // on whether they were detected (yes) using these noise rejection levels
            // and threshold values.
            // All subtests beyond frequency 1k has been omitted already here.

            if (reflexType != "ReflexTestData")
                // For decay or latency, do not interfere with the "raw" data, where over Manual20 
                // measurements probably has been omitted earlier in the session (we have no clue).
                return this;
            
            var validReflexes = new List<Reflex>();

            // Contralateral groups come first, then ipsilateral ones; within each side, groups
            // follow the first appearance of each stimulus.
            var contraircor = this.Where(x => x.SignalOutput == Output.Contra).GroupBy(y => y.Frequency).ToList();
            var ipsircon = this.Where(x => x.SignalOutput == Output.Ipsi).GroupBy(y => y.Frequency).ToList();
            // merge list
            contraircor.AddRange(ipsircon);

                
            foreach (var orderedotionator in contraircor)
            {
                System.Diagnostics.Trace.WriteLine(orderedotionator.Key);
                // Sorted by ascending level, so the last entry has the highest level.
                var orderedreflexes = orderedotionator.Where(y => y.IsValid == true).OrderBy(x => x.SignalLevel).ToList();
                              
                // Detected reflexes take priority in each group; only when none was detected is
                // the single highest-level valid reflex kept.
                if (!FindDetectedReflex(orderedreflexes, validReflexes))
                {                    
                    Reflex highestLevelReflex = GetValidHighestLevel(orderedreflexes);
                    if (highestLevelReflex != null)
                        validReflexes.Add(highestLevelReflex);
                }
            }
            
            return validReflexes;
        }

        private static Reflex GetValidHighestLevel(List<Reflex> groupedReflexes)
        {
            if (groupedReflexes == null)
                return null;

            var reflexes = groupedReflexes.Where(x => x.IsValid == true);
            if (reflexes == null)
                return null;
          
            // Because the list is sorted by level, the last element is the highest level; an empty
            // list gives null.
            return (reflexes.LastOrDefault());
        }

        /// <summary>
        /// Appends every detected reflex. When one directly follows an undetected reflex of the
        /// same frequency, that undetected one is added first. Returns true only if something was
        /// added.
        /// </summary>
        private static bool FindDetectedReflex(List<Reflex> reflexes, List<Reflex> destination)
        {
            var initCount = destination.Count;

            Reflex previousReflex = null;
            for (int i = 0; i < reflexes.Count; ++i)
            {
                if (reflexes[i].ReflexDetected)
                {
                    if (i > 0 && previousReflex != null && !previousReflex.ReflexDetected && reflexes[i].Frequency == previousReflex.Frequency)
                    {
                        // Restore contra with same frequency but found above MCL.
                        destination.Add(previousReflex);
                    }

                    destination.Add(reflexes[i]);
                }

                // Always store curr as last element.
                previousReflex = reflexes[i];
            }
            return destination.Count > initCount;
        }


        /// <summary>
        /// Any other string gives Undefined.
        /// </summary>
        private TestType GetTestType(string reflextestData)
        {
            switch (reflextestData) {
                case "ReflexTestData":
                    return TestType.ReflexGrowth;

                case "ReflexDecayTestData":
                    return TestType.ReflexDecay;

                case "ReflexLatencyTestData":
                    return TestType.ReflexLatency;
                default:
                    return TestType.Undefined;
            } 
        }


        /// <summary>
        /// Returns the filtered selection; for growth data this can be fewer reflexes than were
        /// loaded.
        /// </summary>
        public List<Reflex> GetReflexes()
        {
            return GetValidReflexes();
        }

        /// <summary>
        /// Returns every loaded reflex unfiltered, in load order.
        /// </summary>
        public List<Reflex> GetAllReflexes()
        {
            return this;
        }
    }

}
