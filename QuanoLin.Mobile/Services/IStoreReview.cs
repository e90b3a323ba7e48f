/*
 * Contract with one method that asks for a store review.
 */
namespace QuanoLin.Mobile.Services
{
    public interface IStoreReview
    {
        void RequestReview();
    }
}
