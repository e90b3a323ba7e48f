/*
 * Two submission modes: real-time details or upload.
 */
namespace QuanoLin.Mobile.Models
{
    public enum SubmissionType
    {
        RealTimeDetails,
        Upload
    }
}
