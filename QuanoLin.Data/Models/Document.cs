/*
 * Models receipt uploads for a claim. ClaimReceipt groups receipt items with benefit and patient
 * settings, and each ClaimReceiptItem carries file metadata plus its content.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuanoLin.Data.Models
{
    public class ClaimReceipt
    {
        public string BenefitType { get; set; }
        public bool HasCob { get; set; }
        public bool UseHcsa { get; set; }
        public int DependentId { get; set; }
        public int PatientId { get; set; }
        public List<ClaimReceiptItem> Receipts { get; set; } = new List<ClaimReceiptItem>();
    }

    public class ClaimReceiptItem
    {
        /// <summary>
        /// Defaults to -1, which marks an item that has no assigned id yet.
        /// </summary>
        public int Id { get; set; } = -1;

        public string FileName { get; set; }

        public int FileLength { get; set; }

        /// <summary>
        /// Newtonsoft.Json skips the raw bytes, so serialized receipts carry only Content and the
        /// metadata, not Data.
        /// </summary>
        [JsonIgnore]
        public byte[] Data { get; set; }
        
        public string Content { get; set; }

        public string FileExtension { get; set; }

        public string ContentType { get; set; }

        public string Url { get; set; }
    }

    public class ClaimReceiptItemUrls
    {
        public string Original { get; set; }
        public string Small { get; set; }
        public string Medium { get; set; }
        public string Thumbnail { get; set; }
    }
    
}
