/*
 * Adapts a ZALNERO.Common.MIA examiner object, obtained from the IMia database, to MIA2.IExaminer.
 * Most members forward straight to the wrapped object. The two session queries instead ask the
 * database for a session object, set its ExaminerId to this examiner's Id and list it. They
 * therefore depend on Id having been set or loaded first. The database reference is kept only for
 * those queries.
 */
using ZALNERO.Common.MIA;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    internal class Examiner : AdapterObject<IExaminer>, MIA2.IExaminer
    {
        /// <summary>
        /// Used only by GetSessionCount and GetSessionList to obtain session objects.
        /// </summary>
        private readonly ZALNERO.Common.MIA.IMia database;

        /// <summary>
        /// Takes the examiner object from the database, as Client does, rather than accepting one
        /// as Clinic does.
        /// </summary>
        public Examiner(ZALNERO.Common.MIA.IMia mia1Database)
            : base(mia1Database.GetExaminerObject)
        {
            this.database = mia1Database;
        }

        public void Delete()
        {
            mia1Object.Delete();
        }

        public string Department
        {
            get { return mia1Object.Department; }
            set { mia1Object.Department = value; }
        }

        public bool Evaluator
        {
            get { return mia1Object.Evaluator; }
            set { mia1Object.Evaluator = value; }
        }

        /// <summary>
        /// Counts the rows of the first table in this examiner's session listing, rather than
        /// delegating to the wrapped object as Client.GetSessionCount does.
        /// </summary>
        public int GetSessionCount()
        {
            var session = database.GetSessionObject;
            // ExaminerId must be assigned before List runs; it comes from the wrapped object's
            // current Id, so set Id or call Load first.
            session.ExaminerId = mia1Object.Id;
            return session.List().Tables[0].Rows.Count;
        }

        /// <summary>
        /// Same query as GetSessionCount, but returns the ids through DataExtractor.GetRow instead
        /// of a row count.
        /// </summary>
        public int[] GetSessionList()
        {
            var session = database.GetSessionObject;
            session.ExaminerId = mia1Object.Id;
            return DataExtractor.GetRow(session.List());
        }

        /// <summary>
        /// Lists examiners through the wrapped object itself, not through a session object as the
        /// two session queries do.
        /// </summary>
        public int[] List()
        {
            return DataExtractor.GetRow(mia1Object.List());
        }

        /// <summary>
        /// Forwarded without the cache lookup that Client.Load performs.
        /// </summary>
        public void Load()
        {
            mia1Object.Load();
        }

        public void Save()
        {
            mia1Object.Save();
        }

        public void SaveNew()
        {
            mia1Object.SaveNew();
        }

        /// <summary>
        /// Title, Department, Evaluator and the Work contact properties belong to examiners only;
        /// the person fields after them are the same set Client exposes, all forwarded without
        /// conversion.
        /// </summary>
        public string Title
        {
            get { return mia1Object.Title; }
            set { mia1Object.Title = value; }
        }

        public string WorkCellularNumber
        {
            get { return mia1Object.WorkCellularNumber; }
            set { mia1Object.WorkCellularNumber = value; }
        }

        public string WorkEmail
        {
            get { return mia1Object.WorkEmail; }
            set { mia1Object.WorkEmail = value; }
        }

        public string WorkTelephone
        {
            get { return mia1Object.WorkTelephone; }
            set { mia1Object.WorkTelephone = value; }
        }

        public string WorkTelephoneDirect
        {
            get { return mia1Object.WorkTelephoneDirect; }
            set { mia1Object.WorkTelephoneDirect = value; }
        }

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

        public string BirthDate
        {
            get { return mia1Object.BirthDate; }
            set { mia1Object.BirthDate = value; }
        }

        public string CellularNumber
        {
            get { return mia1Object.CellularNumber; }
            set { mia1Object.CellularNumber = value; }
        }

        public string City
        {
            get { return mia1Object.City; }
            set { mia1Object.City = value; }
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

        public string FirstName
        {
            get { return mia1Object.FirstName; }
            set { mia1Object.FirstName = value; }
        }

        /// <summary>
        /// This Id is the value both session queries filter on.
        /// </summary>
        public int Id
        {
            get { return mia1Object.Id; }
            set { mia1Object.Id = value; }
        }

        public string Initials
        {
            get { return mia1Object.Initials; }
            set { mia1Object.Initials = value; }
        }

        public string LastName
        {
            get { return mia1Object.LastName; }
            set { mia1Object.LastName = value; }
        }

        /// <summary>
        /// Nullable and passed through as is; null is not turned into false.
        /// </summary>
        public bool? Male
        {
            get { return mia1Object.Male; }
            set { mia1Object.Male = value; }
        }

        public string PersonNumber
        {
            get { return mia1Object.PersonNumber; }
            set { mia1Object.PersonNumber = value; }
        }

        public string Remarks
        {
            get { return mia1Object.Remarks; }
            set { mia1Object.Remarks = value; }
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
