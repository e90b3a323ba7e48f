/*
 * Describes a prior-authorization item tied to a drug class. It keeps a file name and an English
 * file name, a logo, a title and PDF and logo URLs, all as plain strings.
 */
namespace QuanoLin.Data.Models.Member
{
    public class MemberPriorAuth
    {
        public string FileName { get; set; }

        public string FileNameEnglish { get; set; }

        public string LogoImage { get; set; }

        public string Title { get; set; }

        public string DrugClassType { get; set; }

        public string DrugClassCode { get; set; }

        public string LogoUrl { get; set; }

        public string PdfUrl { get; set; }
    }
}
