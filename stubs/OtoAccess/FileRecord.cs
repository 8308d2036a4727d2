// Stand-in for the OtoAccess host program's database (MIA): A file (picture) record. Not the real host's code;
// written from the calls the module proxy makes.
using System.Data;

namespace OtoAccessStandIn
{
    /// <summary>
    /// A file (picture) record.
    /// </summary>
    internal class FileRecord : OtoAccessRecord, ZALNERO.Common.MIA.IFile
    {
        private static readonly string[] Columns = { "fld_picture", "fld_ispicture", "fld_createdate", "fld_updatedate", "fld_size", "fld_extension", "fld_filetype_id", "fld_height", "fld_width" };

        public FileRecord(DataSet store)
            : base(store, "file", Columns)
        {
        }

        public byte[] Picture
        {
            get { return Get<byte[]>("fld_picture"); }
            set { Set("fld_picture", value); }
        }

        public bool IsPicture
        {
            get { return Get<bool>("fld_ispicture"); }
            set { Set("fld_ispicture", value); }
        }

        public string CreateDate
        {
            get { return Get<string>("fld_createdate"); }
            set { Set("fld_createdate", value); }
        }

        public string UpdateDate
        {
            get { return Get<string>("fld_updatedate"); }
            set { Set("fld_updatedate", value); }
        }

        public int Size
        {
            get { return Get<int>("fld_size"); }
            set { Set("fld_size", value); }
        }

        public string Extension
        {
            get { return Get<string>("fld_extension"); }
            set { Set("fld_extension", value); }
        }

        public int FileTypeId
        {
            get { return Get<int>("fld_filetype_id"); }
            set { Set("fld_filetype_id", value); }
        }

        public int Height
        {
            get { return Get<int>("fld_height"); }
            set { Set("fld_height", value); }
        }

        public int Width
        {
            get { return Get<int>("fld_width"); }
            set { Set("fld_width", value); }
        }
    }
}
