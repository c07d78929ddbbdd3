/*
 * Declares the source that fetches an update state for a request, which UpdateStateService
 * compares with the stored state.
 */
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public interface IProductUpdateService
    {
        UpdateState GetState(UpdateRequest updateRequest);
    }
}
