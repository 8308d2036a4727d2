/*
 * Adapts a ZALNERO.Common.MIA clinic object to MIA2.IClinic by forwarding every member to the
 * wrapped object; only List reshapes its result, turning the returned DataSet into an int array.
 */
using ZALNERO.Common.MIA;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    internal class Clinic : AdapterObject<IClinic>, MIA2.IClinic
    {
        /// <summary>
        /// Takes an existing clinic object, whereas Client and Examiner fetch theirs from the
        /// database in their constructors.
        /// </summary>
        public Clinic(IClinic mia1Clinic) 
            : base(mia1Clinic)
        {
        }

        /// <summary>
        /// ClinicId and Id are separate properties; each maps only to its own counterpart on the
        /// wrapped object, and the adapter does not keep them in step.
        /// </summary>
        public int ClinicId
        {
            get { return mia1Object.ClinicId; }
            set { mia1Object.ClinicId = value;  }
        }

        public void Delete()
        {
            mia1Object.Delete();
        }

        /// <summary>
        /// Uses DataExtractor.GetRow, the same DataSet-to-ids conversion that Client.GetSessionList
        /// and Examiner.List use.
        /// </summary>
        public int[] List()
        {
            return DataExtractor.GetRow(mia1Object.List());
        }

        /// <summary>
        /// Goes straight to the wrapped Load; unlike Client.Load there is no cache, so every call
        /// reaches the wrapped object.
        /// </summary>
        public void Load()
        {
            mia1Object.Load();
        }

        public void Save()
        {
            mia1Object.Save();
        }

        /// <summary>
        /// Save and SaveNew are forwarded separately, leaving the choice between them to the
        /// caller.
        /// </summary>
        public void SaveNew()
        {
            mia1Object.SaveNew();
        }

        /// <summary>
        /// Each property from here on reads and writes the matching property of the wrapped object;
        /// the adapter keeps no field values of its own.
        /// </summary>
        public string Address
        {
            get { return mia1Object.Address; }
            set { mia1Object.Address = value; }
        }

        public string Address2
        {
            get { return mia1Object.Address2; }
            set { mia1Object.Address2 = value; }
        }

        public string City
        {
            get { return mia1Object.City; }
            set { mia1Object.City = value; }
        }

        public string CompanyNumber
        {
            get { return mia1Object.CompanyNumber; }
            set { mia1Object.CompanyNumber = value; }
        }

        public int CountryId
        {
            get { return mia1Object.CountryId; }
            set { mia1Object.CountryId = value; }
        }

        public string County
        {
            get { return mia1Object.County; }
            set { mia1Object.County = value; }
        }

        public string CreateDate
        {
            get { return mia1Object.CreateDate; }
            set { mia1Object.CreateDate = value; }
        }

        public string Email
        {
            get { return mia1Object.Email; }
            set { mia1Object.Email = value; }
        }

        public string FaxNumber
        {
            get { return mia1Object.FaxNumber; }
            set { mia1Object.FaxNumber = value; }
        }

        public int Id
        {
            get { return mia1Object.Id; }
            set { mia1Object.Id = value; }
        }

        public string Name
        {
            get { return mia1Object.Name; }
            set { mia1Object.Name = value; }
        }

        public string Remark
        {
            get { return mia1Object.Remark; }
            set { mia1Object.Remark = value; }
        }

        public string State
        {
            get { return mia1Object.State; }
            set { mia1Object.State = value; }
        }

        public string Telephone
        {
            get { return mia1Object.Telephone; }
            set { mia1Object.Telephone = value; }
        }

        public string UniqueId
        {
            get { return mia1Object.UniqueId; }
            set { mia1Object.UniqueId = value; }
        }

        public string UpdateDate
        {
            get { return mia1Object.UpdateDate; }
            set { mia1Object.UpdateDate = value; }
        }

        public string ZipCode
        {
            get { return mia1Object.ZipCode; }
            set { mia1Object.ZipCode = value; }
        }
    }
}
