/*
 * Declares a stored file record whose bytes sit in Picture, described by Size, Extension,
 * FileTypeId, Height and Width; unlike the client, clinic and examiner records it offers no Delete
 * or List.
 */
namespace ZALNERO.Common.MIA
{
    /// <summary>
    /// A file (picture) record of the host's database.
    /// </summary>
    public interface IFile
    {
        int Id { get; set; }

        void Load();

        void Save();

        void SaveNew();

        byte[] Picture { get; set; }

        bool IsPicture { get; set; }

        string CreateDate { get; set; }

        string UpdateDate { get; set; }

        int Size { get; set; }

        string Extension { get; set; }

        int FileTypeId { get; set; }

        int Height { get; set; }

        int Width { get; set; }
    }
}
