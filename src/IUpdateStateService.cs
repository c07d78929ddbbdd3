/*
 * Declares reading and saving the update state for a request; UpdateStateService implements it by
 * choosing between the fetched state and the stored state.
 */
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public interface IUpdateStateService
    {
        UpdateState GetUpdateState(UpdateRequest request);
        void SetUpdateState(UpdateRequest request, UpdateState state);
    }
}
