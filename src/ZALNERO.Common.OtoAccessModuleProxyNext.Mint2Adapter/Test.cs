/*
 * Wraps a MIA1 test record as a MIA2 ITest, with each member forwarding to the wrapped object. The
 * exception is List, which turns the MIA1 DataSet into an int array of fld_id values. Every Test
 * is added to a static list when it is constructed, and MiaAdapter.Dispose drains that list by
 * disposing each entry and then clearing it.
 */
using ZALNERO.Common.MIA;
using ZALNERO.Common.MIA2;
using ZALNERO.Common.OtoAccessModuleProxyNext.Common;
using System.Collections.Generic;

using ITest = ZALNERO.Common.MIA2.ITest;

#pragma warning disable 1591

namespace ZALNERO.Common.OtoAccessModuleProxyNext.Mint2Adapter
{
    internal class Test : AdapterObject<MIA.ITest>, ITest
    {
        public Test(MIA.ITest test) : base(test)
        {
            disposableTests.Add(this);
        }

        public void Delete()
        {
            this.mia1Object.Delete();
        }

        /// <summary>
        /// Public and static, so it holds Test wrappers from all callers in the process until it is
        /// cleared; nothing here removes single entries.
        /// </summary>
        public static List<Test> disposableTests = new List<Test>();

        public int Id
        {
            get
            {
                return this.mia1Object.Id;
            }

            set
            {
                this.mia1Object.Id = value;
            }
        }

        public int[] List()
        {
            // Returns null, not an empty array, when the MIA1 list has no table or no rows.
            return DataExtractor.GetRow(this.mia1Object.List());
        }

        public void Load()
        {
            this.mia1Object.Load();
        }

        public void Save()
        {
            this.mia1Object.Save();
        }

        public void SaveNew()
        {
            this.mia1Object.SaveNew();
        }

        public int SessionId
        {
            get
            {
                return this.mia1Object.SessionId;
            }

            set
            {
                this.mia1Object.SessionId = value;
            }
        }

        public byte[] TestData
        {
            get
            {
                return this.mia1Object.TestData;
            }

            set
            {
                this.mia1Object.TestData = value;
            }
        }

        public string TestSettings
        {
            get
            {
                return this.mia1Object.TestSettings;
            }

            set
            {
                this.mia1Object.TestSettings = value;
            }
        }

        public string TestName
        {
            get
            {
                return this.mia1Object.TestName;
            }

            set
            {
                this.mia1Object.TestName = value;
            }
        }
    }
}
