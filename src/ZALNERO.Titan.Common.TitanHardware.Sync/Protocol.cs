/*
 * Holds a module id, an XML setup root, and test setups kept in the order AddTest creates them.
 * WriteSetup writes each test setup to the stream in that order.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using System.IO;
using System.Xml;

namespace ZALNERO.Titan.Common.TitanHardware.Sync {
	class Protocol : IProtocol, ICloneable {
		private ModuleId moduleId;
		XmlElement setup;
		List<ITestSetup> testSetups = new List<ITestSetup>();

		public Protocol(ModuleId moduleId, XmlElement setupRoot) {
			this.moduleId = moduleId;
			setup = setupRoot;
		}

		public void WriteSetup(DeviceSync device, Stream stream) {
			foreach (TestSetup setup in this.testSetups) {
				setup.WriteSetup(device, stream);
			}
		}

		public ModuleId ModuleId {
			get { return moduleId; }
		}

		public XmlElement Setup { get { return this.setup; } }

		public ITestSetup AddTest(int id) {
			TestSetup test=new TestSetup(id);
			this.testSetups.Add(test);
			return test;
		}

		public IList<ITestSetup> TestSetups {
			get { return this.testSetups; }
		}

		/// <summary>
		/// XmlElement.Clone copies the setup XML deeply, but the copy starts with no test setups.
		/// </summary>
		public object Clone() {
			return new Protocol(moduleId, (XmlElement)setup.Clone());
		}
	}
}
