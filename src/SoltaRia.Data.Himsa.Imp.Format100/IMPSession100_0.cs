/*
 * Holds one impedance session as three tympanogram records, sixteen reflex records and two ETF
 * records (intact and perforated), and moves it between an XML measurement document, a 22696-byte
 * binary blob and a text dump. LoadFromXML fills the tympanogram slots from wideband data and then
 * from plain tympanometry nodes. It fills the reflex slots from growth, then decay, then latency
 * measurements, stopping when the slots are full. WriteToBlob and ReadFromBlob both start at
 * stream position 0 and use the fixed order tympanograms, reflexes, intact ETF, perforated ETF.
 * The counters and ToString consider only records whose IsValid reports true, except
 * Reflexes(int).
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using SoltaRia.Data.Himsa.Imp.Format501;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    /// <summary>
    /// Contains the TIMPSession100_0 structure (22696 bytes)
    /// </summary>
    class IMPSession100_0 : IStructure, ISizeOf
    {
        /// <summary>
        /// Each array slot gets its own instance because array elements start as null, and
        /// LoadFromXML and WriteToBlob call members on every slot without a null check.
        /// </summary>
        public IMPSession100_0()
        {
            for (int i = 0; i < tympTest.Length; ++i)
                tympTest[i] = new TTympTest();

            for (int i = 0; i < reflexTest.Length; ++i)
                reflexTest[i] = new TReflexTest();

            etfIntactTest = new TEtfIntactTest();
            etfPerforatedTest = new TEtfPerfTest();
        }

        #region Private fields
        // 3 * 110 = 330 bytes
        private TTympTest[] tympTest = new TTympTest[3];
        
        // 16 * 919 = 14704 bytes
        private TReflexTest[] reflexTest = new TReflexTest[16];

        // 1344 bytes
        private TEtfIntactTest etfIntactTest = new TEtfIntactTest();

        // 6318 bytes
        private TEtfPerfTest etfPerforatedTest = new TEtfPerfTest();
        #endregion

        #region Public Properties
        /// <summary>
        /// Array of TTympTest records
        /// </summary>
        public TTympTest[] TympTest
        {
            get { return tympTest; }
        }


        /// <summary>
        /// Array of TReflexTest records
        /// </summary>
        public TReflexTest[] ReflexTest
        {
            get { return reflexTest; }
        }


        /// <summary>
        /// EtfIntTest Record 1344 byte
        /// </summary>
        public TEtfIntactTest EtfIntactTest
        {
            get { return etfIntactTest; }
        }
        
        /// <summary>
        /// EtfPerfTest Record 6318 byte
        /// </summary>
        public TEtfPerfTest EtfPerforatedTest
        {
            get { return etfPerforatedTest; }
        }

        /// <summary>
        /// Number of tympanogram test records
        /// </summary>
        public int TympTotal
        {
            get 
            {
                // Counts only slots whose IsValid reports true, so the result lies between 0 and
                // 3.
                int valid = 0;
                foreach (TTympTest tymp in tympTest)
                    if (tymp.IsValid()) ++valid;
                return valid;
            }
        }

        /// <summary>
        /// returns true if there is a tympanogram with 'pressure'
        /// </summary>
        public bool TympPressureExist(int pressure)
        {
            // Invalid slots are skipped even when their Pressure matches; the comparison is an
            // exact integer match.
            foreach (TTympTest tympanogram in tympTest)
                if (tympanogram.IsValid())
                    if (tympanogram.Pressure == pressure)
                        return true;

            return false;
        }

        /// <summary>
        /// Number of reflex test records
        /// </summary>
        public int ReflexTotal
        {
            get
            {
                // Same counting rule as TympTotal over the 16 reflex slots, so the result lies
                // between 0 and 16.
                int valid = 0;
                foreach (TReflexTest reflext in reflexTest)
                    if (reflext.IsValid()) ++valid;
                return valid; 
            }
        }


        /// <summary>
        /// Returns total number of reflexes with specified frequency
        /// </summary>
        public int Reflexes(int frequency)
        {
            // Unlike ReflexTotal, this counts every slot with a matching Frequency, valid or not.
            int cnt = 0;
            foreach (TReflexTest reflext in reflexTest)
                if (reflext.Frequency == frequency)
                    ++cnt;

            return cnt;
        }
        

        #endregion

        #region TIMPSession100_0 Members

        public void WriteToBlob(BinaryWriter bw)
        {
            // Pre-fills the stream up to 22696 bytes with the undefined marker as 16-bit values,
            // so any byte the records do not overwrite reads as undefined. On a stream already at
            // or past that position nothing is written.
            while (bw.BaseStream.Position < 22696)
                bw.Write((short) NoahDefinitions.UndefInt);

            long writepos = 0;
            // Records are always written from position 0, so this structure must occupy the start
            // of the stream.
            bw.BaseStream.Position = writepos;

            // The write order must match ReadFromBlob: tympanograms, reflexes, intact ETF,
            // perforated ETF.
            for (int i = 0; i < tympTest.Length; i++)
                tympTest[i].WriteToBlob(bw);

            for (int i = 0; i < reflexTest.Length; ++i)
                reflexTest[i].WriteToBlob(bw);

            etfIntactTest.WriteToBlob(bw);
            etfPerforatedTest.WriteToBlob(bw);

            // A position other than 22696 here means the records did not use their expected bytes;
            // this only emits a trace message and the method carries on.
            if (writepos + 22696 != bw.BaseStream.Position)
                System.Diagnostics.Trace.WriteLine("mitch match during WriteBlob in TIMSession100_0");

            // If the records stopped short, the rest of the block is padded again with the
            // undefined marker.
            while (bw.BaseStream.Position < 22696)
                bw.Write((short) NoahDefinitions.UndefInt);
        }

        public void ReadFromBlob(BinaryReader br)
        {
            // Reading always starts at position 0, mirroring the layout WriteToBlob produces.
            br.BaseStream.Position = 0;
            for (Int16 i = 0; i < tympTest.Length; i++)
            {
                // A fresh record is read for each slot and stored only when its ReadFromBlob
                // returns true; otherwise the slot keeps the instance it already held.
                var tymp = new TTympTest();
                if (tymp.ReadFromBlob(br)) tympTest[i] = tymp;
            }
               
            for (Int16 i = 0; i < reflexTest.Length; i++)
            {
                var reflex = new TReflexTest();
                if (reflex.ReadFromBlob(br)) reflexTest[i] = reflex;
            }
                

            // The ETF records are read in place after all 3 tympanogram and 16 reflex records,
            // without a success check.
            etfIntactTest.ReadFromBlob(br);
            etfPerforatedTest.ReadFromBlob(br);
        }

        public void LoadFromXML(XmlDocument xmlDoc)
        { 
            // A document without a root element leaves every record unchanged.
            if (xmlDoc.DocumentElement == null)
                return;

            // cnt is the next free tympanogram slot. Wideband results take slots first, the 226 Hz
            // probe tone before the 1000 Hz one.
            int cnt = 0;
            var wbtcollection = new WbtCollection();
            wbtcollection.LoadFromXml(xmlDoc);

            Tymp tymp = 
                wbtcollection.Tymps.FirstOrDefault(x=>x.Frequency == 226);

            if (tymp != null)
            { 
                tympTest[cnt++].LoadFromObject(tymp);
            }

            tymp = 
                wbtcollection.Tymps.FirstOrDefault(x=>x.Frequency == 1000);

            if (tymp != null)
            { 
                tympTest[cnt++].LoadFromObject(tymp); 
            }

            // Plain tympanometry measurements fill the remaining slots in document order. With
            // both wideband tympanograms present, cnt starts at 2, so only the first such node is
            // stored before the loop breaks at 3.
            XmlNodeList xmlIMPcollection = 
                XmlHelper.SelectNodes(xmlDoc.DocumentElement, "Session/Test/Data/RecordedData/Measured[./XYDataOrigin = 'TympTestData']");

            foreach (XmlNode node in xmlIMPcollection) 
            {
                tympTest[cnt].LoadFromXML((XmlElement)node);
                if (++cnt == tympTest.Length) break;
            }
            
            // The logged count is the number of matching nodes, which can exceed the number
            // actually stored.
            System.Diagnostics.Trace.WriteLine("Tympanmetry count = " + xmlIMPcollection.Count);

            // The three reflex passes share cnt: growth first, then decay, then latency, each
            // stopping once all 16 slots are used. For example, 12 growth reflexes leave 4 slots;
            // if the decay pass fills them, the latency pass is skipped.
            cnt = 0;
            var xmlreflex  = new ReflexWeighting(xmlDoc, "ReflexTestData");
            AudiBaseCompatibilitySort.SortContraAndIpsi(xmlreflex);
            foreach (var reflex in xmlreflex.GetReflexes())
            {
                reflexTest[cnt].LoadFromObject(reflex);
                    
                if (++cnt == reflexTest.Length) 
                    break;
            }
            
            if (cnt < reflexTest.Length)
            { 
                var reflexdecay = new ReflexWeightingLatencyDecay(xmlDoc, "ReflexDecayTestData");
                reflexdecay.Sort(new AscendingReflexSort());
                foreach (var reflex in reflexdecay.GetReflexes())
                {
                    reflexTest[cnt].LoadFromObject(reflex);

                    if (++cnt == reflexTest.Length)
                        break;
                }
            }

            if (cnt < reflexTest.Length)
            { 
                var reflexlatency = new ReflexWeightingLatencyDecay(xmlDoc, "ReflexLatencyTestData");
                reflexlatency.Sort(new AscendingReflexSort());
                foreach (var reflex in reflexlatency.GetReflexes())
                {
                    reflexTest[cnt].LoadFromObject(reflex);

                    if (++cnt == reflexTest.Length)
                        break;
                }
            }

            // The ETF records read their own parts of the document from the root element,
            // independent of the slot counters.
            etfIntactTest.LoadFromXML(xmlDoc.DocumentElement);
            etfPerforatedTest.LoadFromXML(xmlDoc.DocumentElement);
        }

        public void SaveToXML(ref XmlDocument xmlDoc)
        {
            throw new NotImplementedException("Not yet supported!");
        }

       
        public override string ToString()
        {
            string info = "TIMPSession dump:\n";

            // Numbering counts only valid records and starts at 1, so a printed number can differ
            // from the array index when invalid slots lie in between.
            int cnt = 1;
            foreach (TTympTest tymp in tympTest)
            {
                if (!tymp.IsValid()) continue;
                info += "Tympanogram number " + (cnt++) + ":\n";
                info += tymp.ToString() + "\n\n";
            }

            cnt = 1;
            foreach (TReflexTest reflext in reflexTest)
            {
                if (!reflext.IsValid()) continue;

                info += "Reflex number " + (cnt++) + ":\n";
                info += reflext + "\n\n";
            }
            
            if (etfIntactTest.IsValid())
            {
                info += "ETF1 (non perforated) :\n";
                info += etfIntactTest + "\n\n";
            }

            if (etfPerforatedTest.IsValid())
            {
                info += "ETF2 (perforated) :\n";
                info += etfPerforatedTest + "\n\n";
            }

            return info;
        }
        #endregion

        #region ISizeOf Members

        public int Size
        {
            get
            {
                // Assumes every slot of a kind has the size of its first element. With the field
                // sizes this is 3 * 110 + 16 * 919 + 1344 + 6318 = 22696, the block size
                // WriteToBlob uses.
                return 3 * tympTest[0].Size + 16 * reflexTest[0].Size + etfIntactTest.Size + etfPerforatedTest.Size;
            }
        }

        #endregion
    }
}
