/*
 * Describes a file with its content, type, owner identifiers and expiry time. ContentType is
 * derived from FileExtension, which is derived from FileName, so setting FileName alone decides
 * both and neither is stored. Id and ExpiresIn are filled in when the object is created.
 */
using System;

namespace QuanoLin.Data.Models.FileUrls
{
    public class File
    {
        /// <summary>
        /// Each new instance gets a fresh 32-hex-digit id; the "N" format leaves out the hyphens.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString("N");

        public string Content { get; set; }

        public FileType FileType { get; set; }

        public string FileName { get; set; }

        public string FileExtension
        {
            get
            {
                var ext = "";

                if (!string.IsNullOrEmpty(FileName))
                {
                    if (FileName.Contains("."))
                    {
                        // For "scan.PDF", GetExtension returns ".PDF" and removing the dot leaves
                        // "PDF"; a name with no dot skips this step and keeps the empty string.
                        ext = System.IO.Path.GetExtension(FileName).Replace(".", "");
                    }
                }

                return ext;
            }
        }

        public string ContentType
        {
            get
            {
                // Lowercasing maps "PNG" to image/png. Any extension not listed, including an
                // empty one, falls through to application/octet-stream.
                var fileExtension = FileExtension.ToLower();

                switch (fileExtension)
                {
                    case "jpeg":
                    case "jpg":
                        return "image/jpeg";
                    case "png":
                    case "gif":
                        return $"image/{fileExtension}";
                    case "pdf":
                        return $"application/pdf";
                    default:
                        return "application/octet-stream";
                }
            }
        }

        public string SessionId { get; set; }

        public string MemberId { get; set; }

        public string MetaData { get; set; }

        /// <summary>
        /// Defaults to thirty minutes after construction, measured in UTC.
        /// </summary>
        public DateTimeOffset ExpiresIn { get; set; } = DateTimeOffset.UtcNow.Add(new TimeSpan(0, 30, 0));
    }
}
