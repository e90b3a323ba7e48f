/*
 * Checks that a receipt file's extension and content type are both derived from its file name
 * alone.
 */
using QuanoLin.Data.Models;
using Xunit;
using File = QuanoLin.Data.Models.FileUrls.File;

namespace QuanoLin.Tests
{
    // Rules of the data library that the receipt jobs rest on.
    public class DataModelTests
    {
        /// <summary>
        /// The extension keeps its case as written (JPG) while still mapping to image/jpeg. A name
        /// without a dot gives an empty extension and the generic octet-stream type.
        /// </summary>
        [Theory]
        [InlineData("receipt.JPG", "JPG", "image/jpeg")]
        [InlineData("scan.png", "png", "image/png")]
        [InlineData("eob.pdf", "pdf", "application/pdf")]
        [InlineData("noextension", "", "application/octet-stream")]
        public void FileTypeComesFromTheFileName(string name, string extension, string contentType)
        {
            var file = new File { FileName = name };

            Assert.Equal(extension, file.FileExtension);
            Assert.Equal(contentType, file.ContentType);
        }
    }
}
