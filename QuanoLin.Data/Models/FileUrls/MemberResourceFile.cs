/*
 * Holds a member resource's name, extension and URL. Unlike File, the extension here is stored
 * rather than derived from FileName.
 */
namespace QuanoLin.Data.Models.FileUrls
{
    public class MemberResourceFile
    {
        public string FileName { get; set; }

        public string FileExtension { get; set; }

        public string Url { get; set; }

        public string FileNameField { get; set; }

        public string FileTypeField { get; set; }

        public string FileContentField { get; set; }
    }
}
