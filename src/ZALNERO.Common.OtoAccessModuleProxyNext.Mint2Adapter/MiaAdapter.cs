/*
 * Presents a MIA1 database form to MIA2 modules as a MIA2 IMia. The Current* ids pass straight
 * through, and the Get*Object properties wrap fresh MIA1 objects in adapter classes.
 * RegisterModule finds or creates the hardware, hardware group, icon and instrument records for a
 * module. Test, Session and Client wrappers collect in static lists, which Dispose empties after
 * disposing each entry. SessionFinalized passes the finalization to the MIA1 database and then
 * disposes this adapter, but only while the host form is not closing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ZALNERO.Common.MIA2;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;
using IClient = ZALNERO.Common.MIA2.IClient;
using IExaminer = ZALNERO.Common.MIA2.IExaminer;
using ISession = ZALNERO.Common.MIA2.ISession;
using ITest = ZALNERO.Common.MIA2.ITest;

// ReSharper disable FunctionComplexityOverflow

#pragma warning disable 1591

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    internal class MiaAdapter : EternalMarshalByRefObject, IMia
    {
        private readonly MIA.IMia miaDatabase;
        /// <summary>
        /// hardwareId and hardwareGroupId are filled in only by RegisterModule, where they feed the
        /// instrument lookup.
        /// </summary>
        private int hardwareId;
        private int hardwareGroupId;
        /// <summary>
        /// Set once the database form starts closing; from then on SessionFinalized does nothing.
        /// </summary>
        private bool closing;

        public MiaAdapter(MIA.IMia miaDatabase)
        {
            this.miaDatabase = miaDatabase;
            this.closing = false;
            ((Form)miaDatabase).Closing += (sender, e) => { closing = true; };
        }

        protected override void Dispose(bool disposing)
        {
            Trace.WriteLine("Dispose -> OtoAccessDatabaseProxyNext - Got here (MiaAdaptor)!");

            Trace.WriteLine($"Dispose -> StdTest newed count = {Test.disposableTests.Count}");
            // The lists are static, so this disposes every tracked Test, Session and Client
            // wrapper in the process, not only this adapter's. Each list is then cleared, so a
            // second Dispose finds nothing to dispose.
            foreach (var test in Test.disposableTests)
            {
                test.Dispose();
            }
            Test.disposableTests.Clear();

            Trace.WriteLine($"Dispose -> StdSession newed count = {Session.disposableSessions.Count}");
            foreach (var session in Session.disposableSessions)
            {
                session.Dispose();
            }
            Session.disposableSessions.Clear();

            Trace.WriteLine($"Dispose -> StdClients newed count = {Client.disposableClients.Count}");
            foreach (var client in Client.disposableClients)
            {
                client.Dispose();
            }
            Client.disposableClients.Clear();

            base.Dispose(disposing);
        }

        #region IMia

        /// <summary>
        /// Each Current* property reads and writes the MIA1 database directly, with no caching.
        /// </summary>
        public int CurrentClientId
        {
            get { return miaDatabase.CurrentClientId; }
            set { miaDatabase.CurrentClientId = value; }
        }

        public int CurrentClinicId
        {
            get { return miaDatabase.CurrentClinicId; }
            set { miaDatabase.CurrentClinicId = value; }
        }

        public int CurrentExaminerId
        {
            get { return miaDatabase.CurrentExaminerId; }
            set { miaDatabase.CurrentExaminerId = value; }
        }

        public int CurrentInstrumentId
        {
            get { return miaDatabase.CurrentInstrumentId; }
            set { miaDatabase.CurrentInstrumentId = value; }
        }

        public int CurrentSessionGroupId
        {
            get { return miaDatabase.CurrentSessionGroupId; }
            set { miaDatabase.CurrentSessionGroupId = value; }
        }

        public int CurrentSessionId
        {
            get { return miaDatabase.CurrentSessionId; }
            set { miaDatabase.CurrentSessionId = value; }
        }

        public int CurrentUserId
        {
            get { return miaDatabase.CurrentUserId; }
            set { miaDatabase.CurrentUserId = value; }
        }

        public IClient GetClientObject
        {
            // Each read builds a new wrapper, so two reads return two different objects.
            get { return new Client(miaDatabase); }
        }

        public ZALNERO.Common.MIA2.IClinic GetClinicObject
        {
            get { return new Clinic(miaDatabase.GetClinicObject); }
        }

        public IExaminer GetExaminerObject
        {
            get
            {
                return new Examiner(this.miaDatabase);
            }
        }

        public ISession GetSessionObject
        {
            get
            {
                // Passes MiaModuleName, which stays null until RegisterModule has run.
                return new Session(miaDatabase, MiaModuleName);
            }
        }

        public ITest GetTestObject
        {
            get { return new Test(miaDatabase.GetTestObject); }
        }

        public void SessionFinalized()
        {
            // Once the form starts closing, neither the MIA1 finalization nor the Dispose runs, so
            // the tracked wrappers stay alive.
            if (!this.closing)
            {
                this.miaDatabase.SessionFinalized();
                // Disconnects this adapter from remoting after a finalized session.
                this.Dispose();
            }
        }

        #endregion

        public MiaModuleName MiaModuleName { get; set; }

        public void RegisterModule(string hardwareName, string moduleName, string instrumentName, Bitmap bitmap)
        {
            this.MiaModuleName = new MiaModuleName
            {
                HardwareName = hardwareName,
                ModuleName = moduleName,
                InstrumentName = instrumentName
            };

            Trace.WriteLine($"---> MiaDatabase.Registernmodule() - {this.MiaModuleName}");

            var hardware = this.miaDatabase.GetHardwareObject;
            hardware.InstrumentName = hardwareName;
            hardware.Load();

            // An Id of 0 after Load is taken to mean that no hardware with this name exists, so a
            // visible record is created.
            if (hardware.Id == 0)
            {
                hardware.IsVisible = true;
                hardware.SaveNew();
            }

            // Read only after the possible SaveNew, because the instrument lookup below filters on
            // it.
            this.hardwareId = hardware.Id;

            var hardwareGroup = this.miaDatabase.GetHardwareGroupObject;
            hardwareGroup.GroupName = moduleName;
            hardwareGroup.Load();

            if (hardwareGroup.Id == 0)
            {
                hardwareGroup.IsVisible = true;
                hardwareGroup.SaveNew();
            }

            // The group must already be loaded or saved at this point, since the icon step reads
            // its FileId and saves the group back.
            this.AddIconToDatabase(hardwareGroup, bitmap);

            this.hardwareGroupId = hardwareGroup.Id;

            var instrument = this.miaDatabase.GetInstrumentObject;
            // The instrument is looked up by the hardware and group ids stored above, so those
            // steps must run first.
            instrument.HardwareId = this.hardwareId;
            instrument.GroupId = this.hardwareGroupId;
            instrument.Load();

            // A null InstrumentName after Load is taken to mean there is no matching instrument.
            // One is then created as a USB instrument with no COM port and no baud rate.
            if (instrument.InstrumentName == null)
            {
                instrument.InstrumentName = instrumentName;
                instrument.FirmId = 1;
                instrument.Comport = 0;
                instrument.BaudRate = 0;
                instrument.Usb = true;
                instrument.SaveNew();
            }
            else
            {
                try
                {
                    // The id comes from the first row of List(). If the list is empty, Rows[0]
                    // throws, the catch below swallows the exception and the rename is skipped.
                    instrument.Id = Convert.ToInt32(instrument.List().Tables[0].Rows[0]["fld_id"]);
                    instrument.InstrumentName = instrumentName;
                    instrument.Save();
                    instrument = this.miaDatabase.GetInstrumentObject;
                    instrument.HardwareId = this.hardwareId;
                    instrument.GroupId = this.hardwareGroupId;
                    instrument.Load();
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Stores the module bitmap as a PNG file record and links it to the hardware group through
        /// FileId. The group's existing file is updated when the loaded file has a non-zero Id;
        /// otherwise a new file is added.
        /// </summary>
        private void AddIconToDatabase(MIA.IHardwareGroup moduleHardwareGroup, Bitmap moduleBitmap)
        {
            var iconFile = this.miaDatabase.GetFileObject;
            iconFile.Id = moduleHardwareGroup.FileId;
            iconFile.Load();

            Image iconImage = Image.FromHbitmap(moduleBitmap.GetHbitmap());

            var iconStream = new MemoryStream();
            iconImage.Save(iconStream, System.Drawing.Imaging.ImageFormat.Png);

            byte[] bytes = new byte[iconStream.Length];
            // Saving leaves the stream positioned at its end, so it is rewound before the bytes
            // are copied out.
            iconStream.Position = 0;
            iconStream.Read(bytes, 0, (int)iconStream.Length);

            if (iconFile.Picture == bytes)
                return;

            iconFile.Picture = bytes;
            iconFile.IsPicture = true;
            iconFile.CreateDate = DateTime.Now.ToString(CultureInfo.InvariantCulture);
            iconFile.UpdateDate = DateTime.Now.ToString(CultureInfo.InvariantCulture);
            iconFile.Size = bytes.Length;
            iconFile.Extension = Convert.ToString(System.Drawing.Imaging.ImageFormat.Png, CultureInfo.InvariantCulture);
            iconFile.FileTypeId = 1;
            iconFile.Height = moduleBitmap.Height;
            iconFile.Width = moduleBitmap.Width;

            if (iconFile.Id != 0)
            {
                iconFile.Save();
            }
            else
            {
                iconFile.SaveNew();
            }

            // Written back after the save, so a newly created file's id becomes the group's link.
            moduleHardwareGroup.FileId = iconFile.Id;
            moduleHardwareGroup.Save();
        }
    }
}
