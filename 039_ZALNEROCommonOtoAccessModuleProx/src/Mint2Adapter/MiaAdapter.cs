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
        private int hardwareId;
        private int hardwareGroupId;
        private bool closing;

        public MiaAdapter(MIA.IMia miaDatabase)
        {
            this.miaDatabase = miaDatabase;
            this.closing = false;
            ((Form)miaDatabase).Closing += (CancelEventHandler) ((e, o) => { closing = true; });
        }

        protected override void Dispose(bool disposing)
        {
            Trace.WriteLine("Dispose -> OtoAccessDatabaseProxyNext - Got here (MiaAdaptor)!");

            Trace.WriteLine($"Dispose -> StdTest newed count = {Test.disposableTests.Count}");
            foreach (var value in Test.disposableTests)
            {
                value.Dispose();
            }
            Test.disposableTests.Clear();

            Trace.WriteLine($"Dispose -> StdSession newed count = {Session.disposableSessions.Count}");
            foreach (var value in Session.disposableSessions)
            {
                value.Dispose();
            }
            Session.disposableSessions.Clear();

            Trace.WriteLine($"Dispose -> StdClients newed count = {Client.disposableClients.Count}");
            foreach (var value in Client.disposableClients)
            {
                value.Dispose();
            }
            Client.disposableClients.Clear();

            base.Dispose(disposing);
        }

        #region IMia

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
                return new Session(miaDatabase, MiaModuleName);
            }
        }

        public ITest GetTestObject
        {
            get { return new Test(miaDatabase.GetTestObject); }
        }

        public void SessionFinalized()
        {
            if (!this.closing)
            {
                this.miaDatabase.SessionFinalized();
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

            var hwObj = this.miaDatabase.GetHardwareObject;
            hwObj.InstrumentName = hardwareName;
            hwObj.Load();

            if (hwObj.Id == 0)
            {
                hwObj.IsVisible = true;
                hwObj.SaveNew();
            }

            this.hardwareId = hwObj.Id;

            var hwGroupObj = this.miaDatabase.GetHardwareGroupObject;
            hwGroupObj.GroupName = moduleName;
            hwGroupObj.Load();

            if (hwGroupObj.Id == 0)
            {
                hwGroupObj.IsVisible = true;
                hwGroupObj.SaveNew();
            }

            this.AddIconToDatabase(hwGroupObj, bitmap);

            this.hardwareGroupId = hwGroupObj.Id;

            var instrumentObj = this.miaDatabase.GetInstrumentObject;
            instrumentObj.HardwareId = this.hardwareId;
            instrumentObj.GroupId = this.hardwareGroupId;
            instrumentObj.Load();

            if (instrumentObj.InstrumentName == null)
            {
                instrumentObj.InstrumentName = instrumentName;
                instrumentObj.FirmId = 1;
                instrumentObj.Comport = 0;
                instrumentObj.BaudRate = 0;
                instrumentObj.Usb = true;
                instrumentObj.SaveNew();
            }
            else
            {
                try
                {
                    instrumentObj.Id = Convert.ToInt32(instrumentObj.List().Tables[0].Rows[0]["fld_id"]);
                    instrumentObj.InstrumentName = instrumentName;
                    instrumentObj.Save();
                    instrumentObj = this.miaDatabase.GetInstrumentObject;
                    instrumentObj.HardwareId = this.hardwareId;
                    instrumentObj.GroupId = this.hardwareGroupId;
                    instrumentObj.Load();
                }
                catch
                {
                    // ignored
                }
            }
        }

        private void AddIconToDatabase(MIA.IHardwareGroup hwGroup, Bitmap moduleBitmap)
        {
            var hwIcon = this.miaDatabase.GetFileObject;
            hwIcon.Id = hwGroup.FileId;
            hwIcon.Load();

            Image i = Image.FromHbitmap(moduleBitmap.GetHbitmap());

            var m = new MemoryStream();
            i.Save(m, System.Drawing.Imaging.ImageFormat.Png);

            byte[] bytes = new byte[m.Length];
            m.Position = 0;
            m.Read(bytes, 0, (int)m.Length);

            if (hwIcon.Picture == bytes)
                return;

            hwIcon.Picture = bytes;
            hwIcon.IsPicture = true;
            hwIcon.CreateDate = DateTime.Now.ToString(CultureInfo.InvariantCulture);
            hwIcon.UpdateDate = DateTime.Now.ToString(CultureInfo.InvariantCulture);
            hwIcon.Size = bytes.Length;
            hwIcon.Extension = Convert.ToString(System.Drawing.Imaging.ImageFormat.Png, CultureInfo.InvariantCulture);
            hwIcon.FileTypeId = 1;
            hwIcon.Height = moduleBitmap.Height;
            hwIcon.Width = moduleBitmap.Width;

            if (hwIcon.Id != 0)
            {
                hwIcon.Save();
            }
            else
            {
                hwIcon.SaveNew();
            }

            hwGroup.FileId = hwIcon.Id;
            hwGroup.Save();
        }
    }
}
