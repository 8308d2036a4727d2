using System;
using System.Collections.Generic;
using System.IO;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Titan.Common.TitanHardware;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// Represents a combined protocol
    /// </summary>
    internal class CombinedProtocol : ICombinedProtocol
    {
        private string name;
        private bool onHardware;
        private int fileId;
        private byte[] metaData;
        private List<IProtocol> protocols = new List<IProtocol>();
        private Dictionary<int,ITestSetup> testSetups = new Dictionary<int,ITestSetup>();
        XmlDocument xmlDocument = XmlHelper.CreateDocument("CombinedProtocol");

        /// <summary>
        /// Constructor for Protocol
        /// </summary>
        /// <remarks> This overload should be used when creating a protocol from scratch. </remarks>
        /// <param name="name">Name of protocol</param>
        public CombinedProtocol (string name)
        {
            this.name = name;
            fileId = 0;
            // A protocol built from scratch starts with 28 zero bytes of metadata.
            metaData = new byte[28];
            onHardware = false;
        }

        /// <summary>
        /// Constructor for Protocol
        /// </summary>
        /// <remarks> This overload should be used when getting the protocol from hardware. </remarks>
        /// <param name="name">Name of protocol</param>
        /// <param name="fileId">File id of the protocol on hardware</param>
        /// <param name="metaData">Metadata saved on hardware for protocol</param>
        public CombinedProtocol (string name, int fileId, byte[] metaData)
        {
            this.name = name;
            this.fileId = fileId;
            this.metaData = metaData;
            // The caller's metaData array is kept by reference, not copied.
            onHardware = true;
        }

        /// <summary>
        /// Name of protocol
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Flag indicating if the protocol is located in hardware or just in the software
        /// </summary>
        public bool ChangesSaved
        {
            // Reads the same flag as OnHardware, so setting OnHardware changes this value too.
            get { return onHardware; }
        }

        /// <summary>
        /// Create a new protocol for the specific module
        /// </summary>
        public IProtocol AddProtocol (ModuleId moduleId)
        {
            // The Setup element is created by this protocol's own xmlDocument, so it can later be
            // appended in GenerateXmlHeader without importing it.
            IProtocol newProtocol = new Protocol(moduleId,  xmlDocument.CreateElement("Setup", "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab"));
            protocols.Add(newProtocol);
            return newProtocol;
        }

        public void WriteSetup(DeviceSync device, Stream stream)
        {
            // Keys are read as 0 up to Count-1, so AddTest indexes must run from 0 with no gaps,
            // or the lookup throws KeyNotFoundException. A value that is not a TestSetup throws
            // InvalidCastException.
            for (int protocolId = 0; protocolId != testSetups.Count; ++protocolId)
                ((TestSetup)testSetups[protocolId]).WriteSetup(device, stream);
        }

        /// <summary>
        /// All the protocols as an array
        /// </summary>
        public IList<IProtocol> Protocols
        {
            // Returns the live list, so changes made by callers alter this protocol's contents.
            get { return  protocols ; }
        }

        /// <summary>
        /// Delete the protocol from hardware
        /// </summary>
        public void Delete ()
        {
        }	

        /// <summary>
        /// To string method for the protocol 
        /// </summary>
        /// <remarks> Returns the name of the protocol </remarks>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Protocol id as an integer
        /// </summary>
        public int FileID
        {
            get { return fileId; }
        }
        #region Equals Code and extra override function

        /// <summary>
        /// Protocol id as an integer
        /// </summary>
        public int FileId
        {
            get { return fileId; }
            set{ fileId = value; }
        }

        /// <summary>
        /// Metadata saved on hardware for protocol
        /// </summary>
        public byte[] MetaData
        {
            get { return metaData; }
            set{ metaData = value; }
        }

        /// <summary>
        /// true if the protocol is saved in hardware
        /// </summary>
        public bool OnHardware
        {
            get { return onHardware; }
            set { onHardware = value; }
        }

        /// <summary>
        /// Xml Document
        /// </summary>
        public XmlDocument XmlDocument
        {
            get { return xmlDocument; }
        }

        /// <summary>
        /// For comparing protocols 
        /// </summary>
        /// <remarks> The name of the protocols are compared </remarks>
        public static bool operator == ( CombinedProtocol a, CombinedProtocol b )
        {
		    // If both are null, or both are same instance, return true.
		    if (System.Object.ReferenceEquals(a, b))
			    return true;

		    // If one is null, but not both, return false.
		    if (((object)a == null) || ((object)b == null))
			    return false;

            // Only names are compared, ordinally and case-sensitively. Two protocols whose names
            // are both null compare equal.
            if (a.name == b.name)
				return true;

		    return false;
        }
        /// <summary>
        /// For comparing protocols 
        /// </summary>
        /// <remarks> The name of the protocols are compared </remarks>
        public static bool operator != ( CombinedProtocol a, CombinedProtocol b )
        {
            return (!(a == b));
        }
        /// <summary>
        /// For comparing protocols 
        /// </summary>
        /// <remarks> The name of the protocols are compared </remarks>
        public override bool Equals(object obj)
        {
            // The exact type is checked, so an instance of a derived class never equals a
            // CombinedProtocol.
            if (obj == null || obj.GetType() != typeof(CombinedProtocol))
                return false;			
		    return (this == ((CombinedProtocol) obj));
	    }
        /// <summary>
        /// Needed for overriding equals method
        /// </summary>
        /// <remarks> The hash code of the name is combined with the file id </remarks>
        public override int GetHashCode()
	    {
            // Throws NullReferenceException when name is null.
            return this.name.GetHashCode() ^ fileId;
        }
        #endregion

        internal void GenerateXmlHeader(XmlElement parent)
        {
            parent.SetAttribute("Name", name);

            foreach (IProtocol protocol in Protocols)
            {
                XmlElement protocolElement = XmlHelper.AddElement(parent, "Protocol");
                // AppendChild throws if Setup was created by a different XmlDocument than the one
                // that owns parent.
                protocolElement.AppendChild(protocol.Setup);

                protocolElement.SetAttribute("ModuleId",protocol.ModuleId.ToString());
                // The foreach casts every entry to TestSetup, so any other ITestSetup
                // implementation throws InvalidCastException here.
                foreach (TestSetup testSetup in protocol.TestSetups)
                {
                    XmlElement testElement = XmlHelper.AddElement(protocolElement,"Test");
                    testElement.SetAttribute("TestId",testSetup.Id.ToString());
                    XmlHelper.AddElement(testElement,"Measurements",testSetup.MeasurementsCount.ToString());
                }
            }
        }

        public void AddTest(ITestSetup testSetup, int idx)
        {
            // Dictionary.Add throws ArgumentException when idx is already used, so each index can
            // be added only once.
            testSetups.Add(idx, testSetup);
        }

        public ModuleId ModuleID
        {
            // Always throws, because one combined protocol spans several modules.
            get { throw new NotSupportedException(); }
        }
    }
}
