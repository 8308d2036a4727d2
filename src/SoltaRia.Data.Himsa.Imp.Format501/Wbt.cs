/*
 * Reads one measurement element from XML: the ear side is parsed from EarSide, then a Tymp is
 * built for each of four fixed frequencies and kept only when its IsValid is true.
 */
using SoltaRia.DependenciesCloned.CommonDb;
using SoltaRia.DependenciesCloned.XmlTools;
using System;
using System.Collections.Generic;
using System.Xml;

namespace SoltaRia.Data.Himsa.Imp.Format501
{
    class Wbt
    {
        public Wbt()
        {
            Tymps = new List<Tymp>();
        }

        public bool LoadFromXml(XmlElement element)
        {
            // A missing EarSide parses as Undefined; text that fails to parse leaves ear at the
            // enum's default value.
            Enum.TryParse(element.ReadValue("EarSide", EarSide.Undefined.ToString()), out EarSide ear);
            var frequencies = new[] { 226, 678, 800, 1000 };
            foreach (var frequency in frequencies)
            {
                var tymp = new Tymp(ear);
                tymp.LoadFromXml(element, frequency);
                if (tymp.IsValid)
                {
                    Tymps.Add(tymp);
                }
            }
            // Returns true in every case, so callers keep the Wbt even when Tymps is empty.
            return (true);
        }

        #region Properties

        public List<Tymp> Tymps { get; set; }

        #endregion
    }
}
