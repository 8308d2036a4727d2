/*
 * Gathers Tymp results from an XML document: LoadFromXml turns every Measured child of each
 * recorded test whose settings contain WideBandTympanometry into a Wbt, and Tymps flattens all
 * their Tymp lists into one.
 */
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.DependenciesCloned.XmlTools;
using System.Collections.Generic;
using System.Xml;

namespace SoltaRia.Data.Himsa.Imp.Format501
{
    class WbtCollection
    {
        private List<Wbt> wbts;

        public void LoadFromXml(XmlDocument xmlDoc)
        {
            // Replaced on each call, so loading a second document drops the first one's results.
            wbts = new List<Wbt>();

            var xmlTests = XmlHelper.SelectNodes(xmlDoc.DocumentElement, "Session/Test/Data/RecordedData[./Settings/TypeSettings/WideBandTympanometry]");
            foreach (XmlElement xmlTest in xmlTests)
            {
                var xmlWbts = XmlHelper.SelectNodes(xmlTest, "Measured");
                foreach (XmlElement xmlWbt in xmlWbts)
                {
                    var wbt = new Wbt();
                    if (wbt.LoadFromXml(xmlWbt))
                    {
                        wbts.Add(wbt);
                    }
                }
            }
        }

        /// <summary>
        /// LoadFromXml must run first, since wbts is only created there; each read builds a new
        /// list, so adding to it does not change any Wbt.
        /// </summary>
        public IEnumerable<Tymp> Tymps
        {
            get
            {
                var tymps = new List<Tymp>();

                foreach (var wbt in wbts)
                {
                    tymps.AddRange(wbt.Tymps);
                }
                return (tymps);
            }
        }
    }
}
